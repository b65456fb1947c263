#!/usr/bin/env python3
"""Device stand-in for a Bars GPRS controller (Барс.00 to Барс.11).

Not a rebuilt controller: a plain stand-in that answers the serial protocol as
GPRSSetupV2 speaks it (see ../shared/NOTES.md), so that the program, its
BarsConnection included, runs without a device. It opens a pseudo-terminal in
raw mode, links PATH to it and answers until it is stopped, printing each
request and what it did. Its state lives in memory and starts from SETTINGS, a
JSON file such as stubs/bars-device.json. Mono's SerialPort needs
stubs/serial-lines.so preloaded to open the pseudo-terminal.

Usage: python3 stubs/bars-device.py PATH SETTINGS
"""
import datetime
import json
import os
import pty
import re
import select
import signal
import sys
import tty

BLOCKS = ("CA0", "CA1", "CA2")


def crc16(data):
    crc = 0
    for b in data:
        crc ^= b << 8
        for _ in range(8):
            crc = ((crc << 1) ^ 0x1021 if crc & 0x8000 else crc << 1) & 0xFFFF
    return crc


class Device:
    def __init__(self, state):
        self.state = state
        self.clock = datetime.timedelta(0)  # device clock less the system clock
        self.image = None                   # firmware being loaded: [length, crc, bytes]
        self.buf = b""

    def value(self, key):
        if key == "T":
            t = datetime.datetime.now() + self.clock
            return "-".join(str(v) for v in (t.day, t.month, t.year, t.hour, t.minute, t.second))
        if key in BLOCKS:
            return "".join("%s=%s\r\n" % kv for kv in self.state.get(key, {}).items())
        return self.state.get(key, "")

    def write(self, key, value):
        if key in BLOCKS:
            block = self.state.setdefault(key, {})
            for line in value.split("\r\n"):
                if "=" in line:
                    k, v = line.split("=", 1)
                    block[k] = v
        elif key == "T":
            d, mo, y, h, mi, s = map(int, value.split("-"))
            self.clock = datetime.datetime(y, mo, d, h, mi, s) - datetime.datetime.now()
        elif key == "CRS":
            self.state["password"] = ""
        elif key == "CBS":
            self.state["password"] = value
        elif key == "S":
            password = self.state.get("password", "")
            m = re.fullmatch(r"(\d+)-(\d+)", value[len(password):]) if value.startswith(password) else None
            if not m:
                return "#N$"
            if int(m.group(1)) > 0:
                self.image = [int(m.group(1)), int(m.group(2)), bytearray()]
        else:
            self.state[key] = value
        return "#Y$"

    def block(self, block):
        length, crc, data = self.image
        if block[0] | block[1] << 8 != len(data) // 256 or crc16(block[2:-2]) != block[-2] | block[-1] << 8:
            self.image = None
            return "#N$"
        data += block[2:-2]
        if len(data) == length:
            self.image = None
            if crc16(data) == crc:
                self.state.setdefault("CA0", {})["CCRC"] = str(crc)
                print("firmware loaded, CCRC=%d" % crc, flush=True)
        return "#Y$"

    def old(self, line):
        if "=" in line:
            cmd, value = line.split("=", 1)
            self.state[cmd] = value
        else:
            cmd, value = line, self.state.get(line, "")
            if cmd.startswith("at+in"):
                code, on, text = (value.split(" ", 2) + ["0", ""])[:3]
                value = "IN%s=%s On=%s SMS=%s" % (cmd[5:], code, on, text)
        return "%s: %s\r\n" % (cmd, value)

    def step(self, idle):
        """Answers the first whole request in buf; None while it is incomplete."""
        if self.image is not None:
            n = min(256, self.image[0] - len(self.image[2])) + 4
            if len(self.buf) < n:
                return None
            request, self.buf = self.buf[:n], self.buf[n:]
            answer = self.block(request)
            print("block %d of %d bytes ->" % (request[0] | request[1] << 8, n - 4), repr(answer), flush=True)
            return answer
        self.buf = self.buf.lstrip(b"\r\n")
        if self.buf.startswith(b"#W;CR") and (len(self.buf) > 5 and self.buf[5:6] != b"S" or idle and len(self.buf) == 5):
            request, self.buf = "#W;CR", self.buf[5:]
            answer = "(restart, no answer)"
        elif self.buf.startswith(b"#"):
            end = self.buf.find(b"$")
            if end < 0:
                return None
            request, self.buf = self.buf[:end + 1].decode("utf-8", "replace"), self.buf[end + 1:]
            m = re.fullmatch(r"#([RW]);([^;]*);(.*)\$", request, re.S)
            if not m:
                answer = "#N$"
            elif m.group(1) == "R":
                answer = "#R;" + self.value(m.group(2)) + "$"
            else:
                answer = self.write(m.group(2), m.group(3))
        else:
            end = self.buf.find(b"\r")
            if end < 0:
                return None
            request, self.buf = self.buf[:end].decode("utf-8", "replace"), self.buf[end + 1:]
            answer = self.old(request)
        print(repr(request), "->", repr(answer), flush=True)
        return "" if request == "#W;CR" else answer


def main():
    path, settings = sys.argv[1], sys.argv[2]
    with open(settings, encoding="utf-8") as f:
        device = Device(json.load(f))
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(path):
        os.remove(path)
    os.symlink(os.ttyname(slave), path)
    signal.signal(signal.SIGTERM, lambda *args: sys.exit(0))
    print("Bars stand-in on %s -> %s" % (path, os.ttyname(slave)), flush=True)
    try:
        while True:
            ready = select.select([master], [], [], 0.2)[0]
            if ready:
                device.buf += os.read(master, 4096)
            answer = device.step(not ready)
            while answer is not None:
                os.write(master, answer.encode("utf-8"))
                answer = device.step(not ready)
    finally:
        os.remove(path)


if __name__ == "__main__":
    main()
