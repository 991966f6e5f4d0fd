#!/usr/bin/env python3
"""Stand-in for an NMEA serial GPS unit.

Opens a pseudo-terminal, links it as a serial port name (default /dev/ttyUSB7), sends a GGA and an RMC
fix with good checksums once a second along a short path, and appends what it receives to a log file.
Run: python3 stubs/nmea-gps.py [--port /dev/ttyUSB7] [--log /tmp/nmea-gps.log]; Ctrl-C stops it.
"""
import argparse, datetime, os, pty, select, signal, sys, termios, time, tty


def sentence(body):
    checksum = 0
    for c in body:
        checksum ^= ord(c)
    return "$%s*%02X\r\n" % (body, checksum)


def nmea_angle(value, degree_digits):
    value = abs(value)
    degrees = int(value)
    return "%0*d%07.4f" % (degree_digits, degrees, (value - degrees) * 60)


def fixes(when, step, lat, lon, alt):
    lat, lon, alt = lat + step * 0.0001, lon + step * 0.0001, alt + step * 0.5
    hms = when.strftime("%H%M%S.00")
    ns, ew = ("N" if lat >= 0 else "S"), ("E" if lon >= 0 else "W")
    la, lo = nmea_angle(lat, 2), nmea_angle(lon, 3)
    return (sentence("GPGGA,%s,%s,%s,%s,%s,1,08,0.9,%.1f,M,-33.0,M,," % (hms, la, ns, lo, ew, alt))
            + sentence("GPRMC,%s,A,%s,%s,%s,%s,0.4,45.0,%s,,,A" % (hms, la, ns, lo, ew, when.strftime("%d%m%y"))))


def main():
    parser = argparse.ArgumentParser(description="NMEA serial GPS stand-in")
    parser.add_argument("--port", default="/dev/ttyUSB7")
    parser.add_argument("--log", default="/tmp/nmea-gps.log")
    parser.add_argument("--lat", type=float, default=45.0)
    parser.add_argument("--lon", type=float, default=-93.5)
    parser.add_argument("--alt", type=float, default=250.0)
    args = parser.parse_args()

    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.port):
        os.remove(args.port)
    os.symlink(os.ttyname(slave), args.port)
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    print("NMEA GPS on %s (%s), log %s" % (args.port, os.ttyname(slave), args.log), flush=True)
    step, next_fix = 0, time.time()
    try:
        with open(args.log, "ab", buffering=0) as log:
            while True:
                ready, _, _ = select.select([master], [], [], max(0, next_fix - time.time()))
                if ready:
                    log.write(os.read(master, 4096))
                if time.time() >= next_fix:
                    # A unit does not keep fixes nobody read: drop them before sending the next.
                    termios.tcflush(slave, termios.TCIFLUSH)
                    os.write(master, fixes(datetime.datetime.utcnow(), step, args.lat, args.lon, args.alt).encode())
                    step, next_fix = step + 1, next_fix + 1
    finally:
        if os.path.islink(args.port):
            os.remove(args.port)


if __name__ == "__main__":
    main()
