#!/usr/bin/env python3
"""Stand-in for a network time (SNTP) server: answers each request on ADDRESS:123 (default
127.0.0.1) with this machine's clock, as a stratum-2 server."""
import socket, struct, sys, time

NTP_EPOCH = 2208988800


def timestamp(t):
    return struct.pack(">II", int(t) + NTP_EPOCH, int((t % 1) * 2 ** 32))


def main():
    sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    sock.bind((sys.argv[1] if len(sys.argv) > 1 else "127.0.0.1", 123))
    while True:
        request, peer = sock.recvfrom(512)
        if len(request) < 48:
            continue
        now = time.time()
        # LI 0, version 3, mode 4 (server); stratum 2; the client's transmit time as originate.
        reply = bytes([0x1C, 2, 6, 0xEC]) + bytes(8) + b"LOCL" + timestamp(now) + request[40:48] + timestamp(now) + timestamp(now)
        sock.sendto(reply, peer)


if __name__ == "__main__":
    main()
