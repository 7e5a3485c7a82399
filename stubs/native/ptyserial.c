/*
 * Stand-in for the recorder's RS-485 UARTs (COM1, COM2) on this machine: the ports are socat
 * pseudo-terminal pairs, and a pseudo-terminal has no modem lines and no parity. Loaded with
 * LD_PRELOAD, this library lets System.IO.Ports.SerialPort use such a pair as it would a UART:
 * setting RTS/DTR succeeds (the lines are reported as up), and a parity setting that the
 * pseudo-terminal ignores is not reported as an error. Every other call passes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int r;
    va_start(ap, req);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real) real = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    r = real(fd, req, arg);
    if (r == -1 && (errno == ENOTTY || errno == EINVAL) &&
        (req == TIOCMBIS || req == TIOCMBIC || req == TIOCMSET || req == TIOCMGET)) {
        if (req == TIOCMGET) *(int *)arg = TIOCM_DSR | TIOCM_CTS | TIOCM_CAR;
        return 0;
    }
    return r;
}

int tcsetattr(int fd, int act, const struct termios *t)
{
    static int (*real)(int, int, const struct termios *);
    int r;
    if (!real) real = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    r = real(fd, act, t);
    /* glibc reports EINVAL when a pseudo-terminal dropped the parity bit; the rest was applied. */
    if (r == -1 && errno == EINVAL && isatty(fd)) return 0;
    return r;
}
