#!/usr/bin/env python3
"""Stand-in for the device: the HDMI/VGA switcher-receiver of ../shared/protocol.md, played on a
pseudo-terminal. The real device can't be had here.

It makes its own pseudo-terminal, keeps the slave end open itself and links it as --link (default
/dev/ttyS99), so the program's port list shows it. A frame is what arrives without a pause. It holds
its settings frame, both command frames, its switching mode, its selected input and its loader
state, and writes them with the count of frames it took to DIR/state.json before each answer and
after each frame; each EDID goes to DIR/edid_vga.bin or DIR/edid_hdmi.bin, each firmware image to
DIR/firmware.bin.
DIR/control.json, read at each frame, may say which inputs carry a signal ({"signals": ["VGA"]},
both when absent), how many answers a Read gets ({"read_answers": 2}, 3 when absent) and whether
it answers nothing at all ({"silent": true}), as a dead device.
"""
import argparse
import json
import os
import select
import signal
import sys
import time
import tty

PAUSE = 0.05      # seconds of silence that end a frame
READ_GAP = 0.4    # seconds between the three answers to HD+READ
SECTOR = 2048


class Device:
    def __init__(self, fd, folder, version):
        self.fd = fd
        self.folder = folder
        self.version = version
        self.mode = "Auto"
        self.input = "HDMI"
        self.settings = b"&SETL,000100\r"
        self.command1 = b"&1C,00,\r"
        self.command2 = b"&2C,00,\r"
        self.loader = None        # None, "wait" (handshake and length) or "data"
        self.frames = 0           # frames received outside the loader's data
        self.expected = 0
        self.image = bytearray()
        self.save_state()

    def control(self):
        try:
            with open(os.path.join(self.folder, "control.json")) as f:
                return json.load(f)
        except (OSError, ValueError):
            return {}

    def save_state(self):
        state = {"mode": self.mode, "input": self.input, "loader": self.loader, "frames": self.frames,
                 "settings": self.settings.decode("latin-1"),
                 "command1": self.command1.decode("latin-1"),
                 "command2": self.command2.decode("latin-1")}
        path = os.path.join(self.folder, "state.json")
        with open(path + ".tmp", "w") as f:
            json.dump(state, f)
        os.replace(path + ".tmp", path)

    def store(self, name, data):
        with open(os.path.join(self.folder, name), "wb") as f:
            f.write(data)

    def send(self, data):
        self.save_state()
        os.write(self.fd, data)

    def select_input(self, name):
        self.input = name
        signals = self.control().get("signals", ["VGA", "HDMI"])
        self.send(b"^" + name.encode() + b" signal!\r" if name in signals else b"^No Signal Input!\r")

    def set_mode(self, mode):
        self.mode = mode
        self.send(b"^" + mode.encode() + b"!\r")

    def read_config(self):
        frames = [self.settings, self.command1, self.command2]
        for n, frame in enumerate(frames[:self.control().get("read_answers", 3)]):
            if n:
                time.sleep(READ_GAP)
            self.send(frame)

    def command_frame(self, frame):
        """&1C,NN,<NN bytes>CR: the length digits must match the bytes between them and CR."""
        digits = frame[4:6]
        return (len(frame) >= 8 and digits.isdigit() and frame[6:7] == b","
                and frame.endswith(b"\r") and len(frame) - 8 == int(digits))

    def frame(self, frame):
        if self.control().get("silent"):
            return
        if self.loader == "wait":
            if frame.strip(b"d") == b"":
                self.send(b"FW\r" * len(frame))
            elif len(frame) == 4:
                self.expected = int.from_bytes(frame, "big") - 6
                self.image = bytearray()
                self.loader = "data"
                self.send(b"OK\r")
            return
        commands = {b"HD+VER?\r": lambda: self.send(b"VER:" + self.version.encode() + b"\r"),
                    b"HD+AUTO?\r": lambda: self.send(b"^" + self.mode.encode() + b"!\r"),
                    b"HD+AU\r": lambda: self.set_mode("Auto"),
                    b"HD+MA\r": lambda: self.set_mode("Manual"),
                    b"HD+HDMI\r": lambda: self.select_input("HDMI"),
                    b"HD+VGA\r": lambda: self.select_input("VGA"),
                    b"HD+READ\r": self.read_config}
        if frame in commands:
            commands[frame]()
        elif frame == b"HD+RESET\r":
            self.loader = "wait"
        elif frame.startswith(b"HD+EdidW1") or frame.startswith(b"HD+EdidW3"):
            if frame.endswith(b"\r"):
                self.store("edid_vga.bin" if frame[8:9] == b"1" else "edid_hdmi.bin", frame[9:-1])
                self.send(b"OK\r")
        elif frame.startswith(b"&1C,") and self.command_frame(frame):
            self.command1 = frame
            self.send(b"OK\r")
        elif frame.startswith(b"&2C,") and self.command_frame(frame):
            self.command2 = frame
            self.send(b"OK\r")
        elif frame.startswith(b"&SETL,") and len(frame) == 13 and frame[6:12].isdigit() and frame.endswith(b"\r"):
            self.settings = frame
            self.send(b"OK\r")

    def data(self, chunk):
        """Loader data: whole sectors, each acknowledged; after the last the image is kept."""
        before = len(self.image) // SECTOR
        self.image += chunk
        if len(self.image) >= self.expected:
            self.store("firmware.bin", bytes(self.image[:self.expected]))
            self.loader = None
        for _ in range(len(self.image) // SECTOR - before):
            self.send(b"OK\r")

    def run(self):
        pending = b""
        while True:
            ready, _, _ = select.select([self.fd], [], [], PAUSE if pending else None)
            if ready:
                chunk = os.read(self.fd, 4096)
                if self.loader == "data":
                    self.data(chunk)
                else:
                    pending += chunk
            elif pending:
                frame, pending = pending, b""
                self.frames += 1
                self.frame(frame)
                self.save_state()


def main():
    parser = argparse.ArgumentParser(description="device stand-in on a pseudo-terminal")
    parser.add_argument("--link", default="/dev/ttyS99")
    parser.add_argument("--dir", required=True)
    parser.add_argument("--version", default="1.0")
    args = parser.parse_args()
    os.makedirs(args.dir, exist_ok=True)
    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)

    def stop(*_):
        if os.path.islink(args.link) and os.readlink(args.link) == os.ttyname(slave):
            os.remove(args.link)
        sys.exit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    Device(master, args.dir, args.version).run()


if __name__ == "__main__":
    main()
