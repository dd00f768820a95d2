#!/usr/bin/env python3
# Writes GARVORO's binary placeholders: the missing art, sound and movies are blank, silent or empty.
#   Content/blank.png             16x16 gray picture, built by Content.mgcb under every texture name
#   Content/movie/OP.xnb, ED.xnb  placeholder clips (length, width, height) read by stubs/Video.cs
#   Sound/{bgm,se,cv}/            XACT engine, sound bank and wave bank: one short silent wave that
#                                 every cue plays (the layout MonoGame's XACT reader expects)
# Run it again after adding a cue name to CUES.
import os, struct, zlib

HERE = os.path.dirname(os.path.abspath(__file__))
CHARS = ["la", "le", "ir", "cy", "er", "lo", "yu"]  # Cv.cs: one head per character
MOMENTS = ["03", "04", "06", "07", "08", "09", "10", "11", "12", "13", "14",
           "160", "161", "170", "171", "18", "19", "21", "23", "24"]
CUES = {
    "bgm": ("bgm.xgs", ["hikari", "komorebi", "ketui", "battle", "ibuki"], 1.0),
    "se": ("se.xgs", ["A1_18278", "A1_19293", "A5_03090", "A5_04106", "kin",
                      "punch", "slash", "heal", "fire", "aqua", "holy"], 0.2),
    "cv": ("voice.xgs", ["title", "y49"] + [c + m for c in CHARS for m in MOMENTS], 0.2),
}
RATE = 8000


def write(path, data):
    path = os.path.join(HERE, path)
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "wb") as f:
        f.write(data)


def png(width, height, rgb):
    def chunk(kind, body):
        return struct.pack(">I", len(body)) + kind + body + struct.pack(">I", zlib.crc32(kind + body))
    rows = b"".join(b"\0" + bytes(rgb) * width for _ in range(height))
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b""))


def clip(milliseconds, width, height):
    reader = "Microsoft.Xna.Framework.Media.VideoReader, GARVORO".encode()
    body = (bytes([1, len(reader)]) + reader + struct.pack("<i", 0) + bytes([0, 1])
            + struct.pack("<iii", milliseconds, width, height))
    return b"XNBd" + bytes([5, 0]) + struct.pack("<I", 10 + len(body)) + body


def xgs():
    # header, then one category "Default" (no instance limit, 0 dB, public), no variables, no RPC, no DSP
    head_size = 4 + 2 + 2 + 2 + 4 + 4 + 1 + 2 * 7 + 4 * 11
    cats = head_size
    names = cats + 10
    head = (b"XGSF" + struct.pack("<HHHIIB", 46, 42, 0, 0, 0, 3)
            + struct.pack("<HHHHHHH", 1, 0, 0, 0, 0, 0, 0)
            + struct.pack("<11I", cats, names + 8, 0, 0, 0, 0, names, names + 8, 0, 0, 0))
    category = struct.pack("<BHHBHBB", 0xFF, 0, 0, 0, 0, 0xB4, 0x02)
    return head + category + b"Default\0"


def xsb(cues):
    # every cue is a simple cue whose sound plays track 0 of wave bank 0 ("Wave Bank")
    names = b"".join(c.encode() + b"\0" for c in cues)
    head_size = 4 + 2 + 2 + 2 + 4 + 4 + 1 + 2 + 2 + 2 + 2 + 1 + 2 + 2 + 2 + 4 * 10
    banks = head_size
    simple = banks + 64
    sound = simple + 5 * len(cues)
    cue_names = sound + 12
    head = (b"SDBK" + struct.pack("<HHHIIB", 46, 43, 0, 0, 0, 1)
            + struct.pack("<HHHHBHHH", len(cues), 0, 0, len(cues), 1, 1, len(names), 0)
            + struct.pack("<10I", simple, 0, cue_names, 0, 0, 0, banks, 0, 0, sound))
    table = b"".join(struct.pack("<BI", 0, sound) for _ in cues)
    sound_entry = struct.pack("<BHBhBHHB", 0, 0, 0xB4, 0, 0, 0, 0, 0)
    return head + b"Wave Bank".ljust(64, b"\0") + table + sound_entry + names


def xwb(seconds):
    # one mono 16-bit PCM wave of silence
    data = bytes(int(RATE * seconds) * 2)
    fmt = 0 | (1 << 2) | (RATE << 5) | (2 << 23) | (1 << 31)
    bank = 4 + 4 + 4 + 5 * 8
    meta = bank + 84
    play = meta + 24
    head = b"WBND" + struct.pack("<ii", 46, 44) + struct.pack(
        "<10i", bank, 84, meta, 24, 0, 0, 0, 0, play, len(data))
    bank_data = struct.pack("<ii", 0, 1) + b"Wave Bank".ljust(64, b"\0") + struct.pack("<iii", 24, 0, 4)
    entry = struct.pack("<iIiiii", int(RATE * seconds) << 4, fmt, 0, len(data), 0, 0)
    return head + bank_data + entry + data


if __name__ == "__main__":
    write("Content/blank.png", png(16, 16, (128, 128, 128)))
    write("Content/movie/OP.xnb", clip(3000, 800, 600))
    write("Content/movie/ED.xnb", clip(3000, 800, 600))
    for folder, (engine, cues, seconds) in CUES.items():
        write("Sound/%s/%s" % (folder, engine), xgs())
        write("Sound/%s/Sound Bank.xsb" % folder, xsb(cues))
        write("Sound/%s/Wave Bank.xwb" % folder, xwb(seconds))
