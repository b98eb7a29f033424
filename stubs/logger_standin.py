#!/usr/bin/env python3
"""Stand-in for the GPS logger on its USB serial port (the device itself is not here).

Opens a pseudo-terminal and links it under a device name (argument, default /dev/ttyUSB0), so
that SerialPort.GetPortNames() lists it. It keeps a short menu and a current line and answers the
four menu keys the program sends: ESC[B (plus) moves down, ESC[A (minus) up, ESC[C (Ent) changes
the current line's value, ESC[D (Esc) goes back to the first line. After each key it sends the
current line followed by "\\r\\n". Runs until it is ended (SIGTERM or Ctrl+C); removes the link then.
"""
import os
import pty
import signal
import sys
import tty

MENU = [
    ["Logintervall", ["1 s", "2 s", "5 s"]],
    ["Sprache", ["Deutsch", "Englisch"]],
    ["Einheit Geschwindigkeit", ["km/h", "m/s", "kn"]],
    ["Akkuwarnung", ["aus", "ein"]],
]


def main():
    link = sys.argv[1] if len(sys.argv) > 1 else "/dev/ttyUSB0"
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print("Logger-Stand-in an " + link, flush=True)

    line = 0
    values = [0] * len(MENU)
    received = b""
    try:
        while True:
            received += os.read(master, 64)
            while b"\x1b[" in received:
                start = received.index(b"\x1b[")
                if len(received) < start + 3:
                    break
                key = received[start + 2:start + 3]
                received = received[start + 3:]
                if key == b"B":
                    line = (line + 1) % len(MENU)
                elif key == b"A":
                    line = (line - 1) % len(MENU)
                elif key == b"C":
                    values[line] = (values[line] + 1) % len(MENU[line][1])
                elif key == b"D":
                    line = 0
                else:
                    continue
                name, choices = MENU[line]
                os.write(master, (name + ": " + choices[values[line]] + "\r\n").encode("ascii"))
    finally:
        os.remove(link)


if __name__ == "__main__":
    main()
