/*
 * Stand-in for the recorder's native libraries: the board library io.dll, Windows CE's
 * coredll.dll, and the kernel32 entry GetDiskFreeSpaceEx that mono lacks. Mono maps these names
 * to this library through <dllmap> in the assemblies' .config files. Hardware calls answer
 * plainly (success, no touch, no wireless adapter, fixed temperatures) and change nothing on this
 * machine; keybd_event replays its key to the program's X display; GetDiskFreeSpaceEx and
 * GlobalMemoryStatus report this machine's real free space and memory; the clock and time zone of
 * this machine are left alone.
 */
#include <string.h>
#include <stdint.h>
#include <sys/statvfs.h>
#include <sys/sysinfo.h>
#include <time.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <X11/extensions/XTest.h>

/* kernel32: free space of the nearest existing folder on the path; backslashes are separators. */
int GetDiskFreeSpaceEx(const char *dir, uint64_t *avail, uint64_t *total, uint64_t *free_bytes)
{
    char path[4096];
    struct statvfs st;
    size_t i;
    strncpy(path, (dir && *dir) ? dir : ".", sizeof(path) - 1);
    path[sizeof(path) - 1] = 0;
    for (i = 0; path[i]; i++)
        if (path[i] == '\\') path[i] = '/';
    while (statvfs(path, &st) != 0) {
        char *slash = strrchr(path, '/');
        if (!slash) { strcpy(path, "."); continue; }
        if (slash == path) { if (path[1] == 0) return 0; path[1] = 0; }
        else *slash = 0;
    }
    *avail = (uint64_t)st.f_bavail * st.f_frsize;
    *total = (uint64_t)st.f_blocks * st.f_frsize;
    *free_bytes = (uint64_t)st.f_bfree * st.f_frsize;
    return 1;
}

/* io.dll: board functions. */
void EnableWifi(int state) { }
int ReadTPD(int address, int count, unsigned char *buffer) { memset(buffer, 0, count > 0 ? count : 0); return 1; }
int GetCPUType(void) { return 0x200; }
void DisplayPort(int state) { }
int Tus(void) { return 0; }
void WSet(void) { }
void WClear(void) { }
void PWMData(int state) { }
void SetCOM2(void) { }
int LoadDriver(const char *key) { return 0; }
int UnloadDriver(const char *key) { return 0; }
int LoadTempModule(void **proc) { *proc = 0; return 1; }
int GetTemp(void *proc, int *module, int *core) { *module = 40; *core = 45; return 1; }
void *InitTouchScreen(int *i) { *i = 0; return 0; }
int DeInitTouchScreen(int i) { return 0; }
int ReadTouchScreen(void *h, int i, int *x, int *y, int *op) { *op = 0; return 0; }
int InitGT9110(void *h, int *i) { *i = 0; return 0; }
int DeInitGT9110(int i) { return 0; }
int ReadGT9110(void *h, int i, int *x, int *y, int *op) { *op = 0; return 0; }
int AddUser(const char *user, const char *password) { return 1; }
int InitWatchdog(void) { return 1; }
int RefreshWatchdog(int ms) { return 1; }
int SelectNativeColor(int *color, void *hwnd) { return 0; }
void ReStart(int cold) { }
int CreateConnection(const char *name, const char *ssid, const char *password) { return 1; }
int DeleteConnection(void) { return 1; }
int GetStatus(int *iface, unsigned char *ssid, int *connected, int *rssi) { *iface = 0; *connected = 0; *rssi = 0; return 1; }
int Test(const char *name, void *connection) { return 1; }

/* coredll.dll: Windows CE system calls. */
typedef struct { int16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds; } SYSTEMTIME;
typedef struct {
    int32_t Bias; uint16_t StandardName[32]; SYSTEMTIME StandardDate; int32_t StandardBias;
    uint16_t DaylightName[32]; SYSTEMTIME DaylightDate; int32_t DaylightBias;
} TIME_ZONE_INFORMATION;
typedef struct {
    uint32_t dwLength, dwMemoryLoad, dwTotalPhys, dwAvailPhys, dwTotalPageFile, dwAvailPageFile, dwTotalVirtual, dwAvailVirtual;
} MEMORYSTATUS;

/* The device's time zone: this machine's own zone until a program sets another, which is kept
   for the process and not applied to the machine. */
static TIME_ZONE_INFORMATION zone;
static int zone_set = 0;

int GetTimeZoneInformation(TIME_ZONE_INFORMATION *tz)
{
    if (!zone_set) {
        time_t now = time(0);
        struct tm local;
        const char *name = "Local";
        int i;
        localtime_r(&now, &local);
        memset(&zone, 0, sizeof(zone));
        zone.Bias = (int32_t)(-local.tm_gmtoff / 60);
        for (i = 0; name[i]; i++) zone.StandardName[i] = zone.DaylightName[i] = (uint16_t)name[i];
        zone_set = 1;
    }
    *tz = zone;
    return 0;
}

int SetTimeZoneInformation(const TIME_ZONE_INFORMATION *tz) { zone = *tz; zone_set = 1; return 1; }

/* The clock is this machine's: setting it is accepted and not done. */
int SetLocalTime(const SYSTEMTIME *t) { return 1; }

/* The memory state of this machine. */
void GlobalMemoryStatus(MEMORYSTATUS *m)
{
    struct sysinfo si;
    if (sysinfo(&si) != 0) return;
    m->dwTotalPhys = (uint32_t)(si.totalram * si.mem_unit > 0xFFFFFFFFu ? 0xFFFFFFFFu : si.totalram * si.mem_unit);
    m->dwAvailPhys = (uint32_t)(si.freeram * si.mem_unit > 0xFFFFFFFFu ? 0xFFFFFFFFu : si.freeram * si.mem_unit);
    m->dwMemoryLoad = si.totalram ? (uint32_t)(100 - si.freeram * 100 / si.totalram) : 0;
    m->dwTotalPageFile = m->dwAvailPageFile = 0;
    m->dwTotalVirtual = m->dwTotalPhys;
    m->dwAvailVirtual = m->dwAvailPhys;
}

/* A key that the program sends is replayed to its X display (DISPLAY) through XTest, as a whole
   keystroke: the screens send key downs alone (flags 0) and no key ups. The arrow keys are the
   ones they send. */
void keybd_event(unsigned char vk, unsigned char scan, int flags, int extra)
{
    static Display *display;
    static const KeySym arrows[] = { XK_Left, XK_Up, XK_Right, XK_Down };
    KeyCode code;
    if ((flags & 2) || vk < 37 || vk > 40)     /* KEYEVENTF_KEYUP; VK_LEFT .. VK_DOWN */
        return;
    if (!display && !(display = XOpenDisplay(NULL)))
        return;
    code = XKeysymToKeycode(display, arrows[vk - 37]);
    XTestFakeKeyEvent(display, code, True, CurrentTime);
    XTestFakeKeyEvent(display, code, False, CurrentTime);
    XFlush(display);
}
void mouse_event(int flags, int dx, int dy, int data, int extra) { }
int SetCursorPos(int x, int y) { return 1; }
int RegFlushKey(int key) { return 0; }
int GetSystemMemoryDivision(int *store, int *ram, int *page) { *store = 0; *ram = 0; *page = 4096; return 1; }
int SetSystemMemoryDivision(int store) { return 1; }
