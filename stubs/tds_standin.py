#!/usr/bin/env python3
"""Stand-in for the SQL Server that DORVETEC's TDatabase uses: a plain TDS 7.4 listener, no
encryption, no real SQL engine. It takes any login, keeps the databases that CREATE DATABASE makes
(in memory, for as long as it runs), refuses a login to a database it doesn't hold, answers the
existence check on master.dbo.sysdatabases from them, and refuses any other statement.

  tds_standin.py [ADDRESS] [PORT]        (default 127.0.0.1 1433; DORVETEC's SQL server: ADDRESS,PORT)
"""
import re, socket, struct, sys, threading

COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # Latin1_General_CI_AS
databases = {"master"}
lock = threading.Lock()


def us(text):  # B_VARCHAR
    return bytes([len(text)]) + text.encode("utf-16-le")


def done(token=0xFD, status=0, count=None):
    if count is not None:
        status |= 0x10
    return struct.pack("<BHHQ", token, status, 0xC1, count or 0)


def error(number, message):
    body = struct.pack("<iBB", number, 1, 16) + struct.pack("<H", len(message)) + message.encode("utf-16-le") \
        + us("standin") + us("") + struct.pack("<i", 1)
    return struct.pack("<BH", 0xAA, len(body)) + body


def envchange(kind, new, old=b""):
    body = bytes([kind]) + bytes([len(new) // (1 if kind == 7 else 2)]) + new + bytes([len(old)]) + old
    return struct.pack("<BH", 0xE3, len(body)) + body


def names_result(names):
    meta = struct.pack("<BH", 0x81, 1) + struct.pack("<IHBH", 0, 0x09, 0xE7, 256) + COLLATION + us("Name")
    rows = b"".join(b"\xD1" + struct.pack("<H", len(n) * 2) + n.encode("utf-16-le") for n in names)
    return meta + rows


def read_packet(conn):
    """One TDS message (all its packets): (type, payload)."""
    payload, kind = b"", None
    while True:
        header = b""
        while len(header) < 8:
            chunk = conn.recv(8 - len(header))
            if not chunk:
                raise EOFError
            header += chunk
        kind, status, length = header[0], header[1], struct.unpack(">H", header[2:4])[0]
        body = b""
        while len(body) < length - 8:
            chunk = conn.recv(length - 8 - len(body))
            if not chunk:
                raise EOFError
            body += chunk
        payload += body
        if status & 1:
            return kind, payload


def send(conn, payload, kind=0x04):
    size, packet_id = 4088, 1
    for start in range(0, max(len(payload), 1), size):
        part = payload[start:start + size]
        last = start + size >= len(payload)
        conn.sendall(struct.pack(">BBHHBB", kind, 1 if last else 0, len(part) + 8, 0, packet_id & 0xFF, 0) + part)
        packet_id += 1


def prelogin_reply():
    options = [(0, struct.pack(">BBHH", 16, 0, 0, 0)), (1, b"\x02"), (2, b"\x00"), (3, b"\x00" * 4), (4, b"\x00")]
    offset, head, data = 5 * len(options) + 1, b"", b""
    for token, value in options:
        head += struct.pack(">BHH", token, offset + len(data), len(value))
        data += value
    return head + b"\xFF" + data


def login(payload):
    offset, length = struct.unpack("<HH", payload[68:72])
    database = payload[offset:offset + length * 2].decode("utf-16-le") or "master"
    with lock:
        if database.lower() not in {d.lower() for d in databases}:
            return error(4060, "Cannot open database \"%s\" requested by the login." % database) + done(status=2)
    program = "standin".encode("utf-16-le")
    ack = struct.pack("<BI", 1, 0x04000074) + bytes([7]) + program + bytes([16, 0, 0, 0])
    return (envchange(1, database.encode("utf-16-le")) + envchange(7, COLLATION)
            + struct.pack("<BH", 0xAD, len(ack)) + ack + done())


def skip_headers(payload):
    return payload[struct.unpack("<I", payload[:4])[0]:]


def rpc_parameters(data):
    """The parameters of an RPC call in order: [(name, value)] for the NVARCHAR ones."""
    if data[:2] == b"\xFF\xFF":
        pos = 4
    else:
        pos = 2 + struct.unpack("<H", data[:2])[0] * 2
    pos += 2
    values = []
    while pos < len(data):
        name = data[pos + 1:pos + 1 + data[pos] * 2].decode("utf-16-le")
        pos += 1 + data[pos] * 2 + 1
        kind = data[pos]
        if kind not in (0xE7, 0xEF):
            break
        maxlen = struct.unpack("<H", data[pos + 1:pos + 3])[0]
        pos += 3 + 5
        if maxlen == 0xFFFF:
            total, pos, value = struct.unpack("<Q", data[pos:pos + 8])[0], pos + 8, b""
            if total != 0xFFFFFFFFFFFFFFFF:
                while True:
                    chunk = struct.unpack("<I", data[pos:pos + 4])[0]
                    pos += 4
                    if chunk == 0:
                        break
                    value, pos = value + data[pos:pos + chunk], pos + chunk
        else:
            length = struct.unpack("<H", data[pos:pos + 2])[0]
            pos += 2
            value = b"" if length == 0xFFFF else data[pos:pos + length]
            pos += 0 if length == 0xFFFF else length
        values.append((name, value.decode("utf-16-le")))
    return values


def statement(sql, parameters):
    create = re.fullmatch(r"\s*CREATE DATABASE \[((?:[^\]]|\]\])+)\]\s*", sql, re.I)
    with lock:
        if create:
            name = create.group(1).replace("]]", "]")
            if name.lower() in {d.lower() for d in databases}:
                return error(1801, "Database '%s' already exists." % name) + done(status=2)
            databases.add(name)
            return done(count=0)
        if re.fullmatch(r"\s*SELECT Name FROM master\.dbo\.sysdatabases WHERE Name = @Name\s*", sql, re.I):
            wanted = parameters.get("@Name", "").lower()
            found = sorted(d for d in databases if d.lower() == wanted)
            return names_result(found), len(found)
    return error(40000, "The stand-in does not run this statement: " + sql) + done(status=2)


def serve(conn):
    try:
        while True:
            kind, payload = read_packet(conn)
            if kind == 0x12:
                send(conn, prelogin_reply())
            elif kind == 0x10:
                send(conn, login(payload))
            elif kind == 0x01:
                reply = statement(skip_headers(payload).decode("utf-16-le"), {})
                send(conn, reply[0] + done(count=reply[1]) if isinstance(reply, tuple) else reply)
            elif kind == 0x03:
                parameters = rpc_parameters(skip_headers(payload))
                reply = statement(parameters[0][1] if parameters else "", dict(parameters))
                if isinstance(reply, tuple):
                    reply = reply[0] + done(0xFF, count=reply[1]) + struct.pack("<Bi", 0x79, 0) + done(0xFE)
                send(conn, reply)
            elif kind == 0x06:
                send(conn, done(status=0x20))
    except (EOFError, OSError):
        pass
    finally:
        conn.close()


def main():
    address = sys.argv[1] if len(sys.argv) > 1 else "127.0.0.1"
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 1433
    server = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind((address, port))
    server.listen(5)
    print("TDS stand-in on %s:%d" % (address, port), flush=True)
    while True:
        conn, _ = server.accept()
        threading.Thread(target=serve, args=(conn,), daemon=True).start()


if __name__ == "__main__":
    main()
