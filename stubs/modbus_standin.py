#!/usr/bin/env python3
"""Stand-in for the recorder's Modbus peers: its I/O slot cards on COM1, a field device or a
master on the external RS-485 port COM2, and a Modbus-TCP field device. The serial modes run on
one end of a socat pseudo-terminal pair whose other end the recorder opens as COM1 or COM2.

  modbus_standin.py slots PTY --card SLOT:TYPE [--card ...] [--din BITS] [--ma MA]
      I/O cards answering the start-up of TParam.ScanCards and the requests of TDevMan.Sender. A
      card in slot S answers Modbus address 4 - S; TYPE is ain (3 channels), ains, din, dinv2,
      inout, relay, dout or aout. Register 1 holds the card's type word, and the analog cards
      hold a calibration (user and factory areas alike) in the same counts as their readings:
      1 count is 1 uA, 2 uV or 1 mV. Digital inputs read BITS (default: a count that steps every
      10 s), analog inputs MA milliamperes (default: a slow wave between 4 and 20 mA). Outputs and
      input types the recorder writes are printed.
  modbus_standin.py slave PTY [--value V]
      A field device answering reads (functions 3 and 4) at any address: every register pair
      holds V (default: the seconds of the current hour) as a 32-bit integer.
  modbus_standin.py master PTY --address A --register R [--count N]
      Asks the recorder's Modbus RTU slave for N registers from R every second and prints them.
  modbus_standin.py tcp HOST [--port P] [--value V]
      The field device of "slave" on Modbus-TCP (port 502 by default).
"""
import argparse, math, os, select, socket, struct, sys, termios, time, tty


def crc(frame):
    c = 0xFFFF
    for b in frame:
        c ^= b
        for _ in range(8):
            c = (c >> 1) ^ 0xA001 if c & 1 else c >> 1
    return bytes([c & 0xFF, c >> 8])


def open_pty(path):
    fd = os.open(path, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    return fd


def read_frame(fd, timeout=None):
    """Bytes until the line is quiet for 20 ms."""
    data = b""
    while True:
        ready, _, _ = select.select([fd], [], [], timeout if not data else 0.02)
        if not ready:
            return data
        data += os.read(fd, 512)


def registers(values):
    return b"".join(struct.pack(">H", v & 0xFFFF) for v in values)


def field_value(fixed):
    return int(fixed) if fixed is not None else int(time.time()) % 3600


def read_reply(addr, fn, count, value):
    # One register holds value; register pairs hold it as a 32-bit integer, high word first.
    regs = [value] if count == 1 else [(value >> 16) if i % 2 == 0 else value for i in range(count)]
    return bytes([addr, fn, 2 * count]) + registers(regs)


# The type word of register 1, as ScanCards decodes it.
CARD_TYPES = {"ain": 0x01, "relay": 0x02, "din": 0x10, "dout": 0x20, "ains": 0x40, "dinv2": 0x50,
              "aout": 0x80, "inout": 0x90}
# Where each analog card keeps its calibration: user area first, then factory area.
CALIBRATION_AREAS = {"ain": (4 + 3 * 5, 100), "ains": (99,), "aout": (20, 100)}
AMBIENT = 16000      # the ambient (cold junction) count, the same at calibration and now


def calibration(kind):
    """Counts at the calibration points, 1 count = 1 uA, 2 uV or 1 mV (390 ohm: 19500 counts)."""
    if kind == "ain":    # blocks of 3 channels: 50 mV, 0 degrees, ambient, 20 mA, 10 V, 390 ohm, lead
        return [v for v in (25000, 0, AMBIENT, 20000, 10000, 19500, 0) for _ in range(3)]
    if kind == "ains":   # shared 50 mV, 0 degrees, ambient; blocks of 8: 20 mA, 0 V, 10 V, 390 ohm
        return [25000, 0, AMBIENT] + [v for v in (20000, 0, 10000, 19500) for _ in range(8)]
    return [v for v in (4000, 2000, 20000, 10000) for _ in range(4)]  # aout: 4 mA, 2 V, 20 mA, 10 V


def slots(args):
    cards = {4 - int(s): t for s, t in (c.split(":") for c in args.card)}
    fd = open_pty(args.pty)
    while True:
        req = read_frame(fd)
        if len(req) < 8 or crc(req[:-2]) != req[-2:] or req[0] not in cards:
            continue
        addr, fn, kind, t = req[0], req[1], cards[req[0]], time.time()
        din = args.din if args.din is not None else int(t / 10) & 0xFFFF
        start, count = struct.unpack(">HH", req[2:6])
        if fn == 3 and start == 1:
            reply = bytes([addr, fn, 2]) + registers([CARD_TYPES[kind]])
        elif fn == 3 and start in CALIBRATION_AREAS.get(kind, ()):
            reply = bytes([addr, fn, 2 * count]) + registers(calibration(kind)[:count])
        elif kind == "ain" and fn == 3:
            values = []
            for ch in range(count // 4):
                ma = args.ma if args.ma is not None else 12 + 8 * math.sin(t / 30 + ch)
                values += [int(ma * 1000), 0, AMBIENT, 1]      # counts, second input, ambient, connected
            reply = bytes([addr, fn, 2 * count]) + registers(values)
        elif kind == "ains" and fn == 3:
            ma = args.ma if args.ma is not None else 12 + 8 * math.sin(t / 30)
            reply = bytes([addr, fn, 18]) + registers([AMBIENT] + [int(ma * 1000)] * 8)
        elif kind == "din":
            reply = bytes([addr, fn, 2]) + registers([din])
        elif kind == "dinv2":
            reply = bytes([addr, fn, 18]) + registers([din] + [0] * 8)
        elif kind == "inout":
            out = struct.unpack(">H", req[11:13])[0]
            print("slot %d outputs %04x" % (4 - addr, out), flush=True)
            reply = bytes([addr, fn, 2]) + registers([din])
        elif fn == 6:
            print("slot %d outputs %04x" % (4 - addr, count), flush=True)
            reply = req[:6]
        elif fn == 16:
            values = struct.unpack(">%dH" % count, req[7:7 + 2 * count])
            print("slot %d %s writes %s" % (4 - addr, kind, list(values)), flush=True)
            reply = req[:6]
        elif fn == 0x17:
            wcount = struct.unpack(">H", req[8:10])[0]
            values = struct.unpack(">%dH" % wcount, req[11:11 + 2 * wcount])
            print("slot %d %s writes %s" % (4 - addr, kind, list(values)), flush=True)
            reply = bytes([addr, fn, 2]) + registers([0])
        else:
            continue
        time.sleep(0.005)
        os.write(fd, reply + crc(reply))


def slave(args):
    fd = open_pty(args.pty)
    while True:
        req = read_frame(fd)
        if len(req) < 8 or crc(req[:-2]) != req[-2:] or req[1] not in (3, 4):
            continue
        count = struct.unpack(">H", req[4:6])[0]
        reply = read_reply(req[0], req[1], count, field_value(args.value))
        time.sleep(0.005)
        os.write(fd, reply + crc(reply))


def master(args):
    fd = open_pty(args.pty)
    while True:
        req = bytes([args.address, 3]) + struct.pack(">HH", args.register, args.count)
        os.write(fd, req + crc(req))
        reply = read_frame(fd, 1.0)
        if len(reply) > 5 and crc(reply[:-2]) == reply[-2:] and reply[1] == 3:
            print("registers %d: %s" % (args.register, reply[3:-2].hex()), flush=True)
        else:
            print("no answer", flush=True)
        time.sleep(1)


def tcp(args):
    server = socket.socket()
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind((args.pty, args.port))
    server.listen(16)
    while True:
        conn, _ = server.accept()
        conn.settimeout(30)
        try:
            while True:
                req = conn.recv(260)
                if len(req) < 12:
                    break
                count = struct.unpack(">H", req[10:12])[0]
                pdu = read_reply(req[6], req[7], count, field_value(args.value))[1:]
                conn.sendall(req[:4] + struct.pack(">H", len(pdu) + 1) + bytes([req[6]]) + pdu)
        except OSError:
            pass
        conn.close()


def main():
    p = argparse.ArgumentParser(description=__doc__, formatter_class=argparse.RawDescriptionHelpFormatter)
    p.add_argument("mode", choices=["slots", "slave", "master", "tcp"])
    p.add_argument("pty", help="the pseudo-terminal (serial modes) or the address to listen on (tcp)")
    p.add_argument("--card", action="append", default=[])
    p.add_argument("--din", type=lambda s: int(s, 0))
    p.add_argument("--ma", type=float)
    p.add_argument("--value", type=int)
    p.add_argument("--address", type=int, default=1)
    p.add_argument("--register", type=int, default=400)
    p.add_argument("--count", type=int, default=2)
    p.add_argument("--port", type=int, default=502)
    args = p.parse_args()
    {"slots": slots, "slave": slave, "master": master, "tcp": tcp}[args.mode](args)


if __name__ == "__main__":
    main()
