#!/usr/bin/python3
"""Stand-in for the portable barcode terminal, a device this machine lacks. It sits at the far end of a socat
pty pair (see ./start) and answers the PC as shared/device-protocol.md sets out, doing the work for real:
  send application  VERSION\\r -> VZ9K\\r|V106\\r; ZEBEX.<0x80> (327 frames) or CIPHER\\r (300 frames) -> ACK\\r;
                    103-byte frames (100 data, sum hi, sum lo, seq) -> ACK\\r, or NAK\\r on a bad sum or seq.
                    The erase command empties <dir>/image.bin; each good frame's 100 bytes are appended.
  upload            AGXUP#\\r -> ASKPASSWORD\\r; 6 password bytes -> v8000\\r (right) or NAK\\r (wrong);
                    VerACK\\r -> package 0, AGXTRAN#<i>\\r -> package i+1, after the 327th OVER\\r. The packages
                    are image.bin padded with zeros to 327*100 bytes, each 100 data + sum hi, sum lo, seq.
  send lookup       CIPHER\\r (not right after VERSION) or ZEBEX.\\r -> ACK\\r; each frame (cable: data, sum hi,
                    sum lo, CR; --spp: seq, len hi, len lo, data, sum hi, sum lo, CR) -> ACK\\r and its data
                    appended as one line to <dir>/lookup.txt, NAK\\r on a bad sum, FUFF once --full-after
                    lines of this transfer are stored; OVER\\r (or seq,0,8,OVER\\r) -> ACK\\r.
  receive data      READ\\r -> ACK\\r + first record; the PC's ACK\\r -> next record, NAK\\r -> the same again;
                    then OVER\\r; the PC's Time...\\r answer is appended to <dir>/time.log. Records come from the
                    --records file, one per line: b0 = data length, data, sum lo, sum hi, CR (sum of all
                    bytes before the sum; a sum byte 0x0D goes as 0x0E). --bad-sum N: record N goes out
                    first with its sum low byte one too high, and as it is when the PC's NAK asks again.
  Bluetooth setup   02 "send BT param" 03 -> 02 ACK 03, then master: 02 MPIN:<pin> 03 (PC answers 02 MAC:<6> 03),
                    slave: 02 SMAC:<mac> 03 (PC answers 02 PIN:<8> 03), usb: 02 U 03; then 02 ACK 03. What
                    the PC answered goes to <dir>/bt.log ("MAC 0011AABBCCDD", "PIN 12345678" or "USB").
With --spp every answer except the Bluetooth setup (a cable exchange) is sent as BD lenLo lenHi + message.
Each answer goes out in one write. <dir>/config (key=value lines, keys as the long options without --, e.g.
version=V106, spp=1) is re-read on each command, so a test can change them without a restart."""
import argparse
import os
import select
import sys
import time

ACK, NAK, OVER = b'ACK\r', b'NAK\r', b'OVER\r'
BT_ACK = b'\x02ACK\x03'
BT_PARAM = b'\x02send BT param\x03'
PACKAGES = 327


def sum16(data):
    return sum(data) & 0xFFFF


def no_cr(b):
    return 0x0E if b == 0x0D else b


def log(*a):
    print(time.strftime('%H:%M:%S'), *a, file=sys.stderr, flush=True)


class Terminal:
    def __init__(self, opts):
        self.opts = opts
        self.dir = opts.dir
        self.fd = os.open(opts.port_file, os.O_RDWR | os.O_NOCTTY)
        self.buf = b''
        self.state = 'idle'
        self.last = time.time()       # last byte in or out
        self.version_at = 0.0         # when VERSION was last answered
        self.lone_ack = False         # READ answered with a bare ACK (no records)
        self.c = self.config()

    def path(self, name):
        return os.path.join(self.dir, name)

    def config(self):
        c = {k: v for k, v in vars(self.opts).items()}
        try:
            with open(self.path('config')) as f:
                for line in f:
                    if '=' in line:
                        k, v = line.split('=', 1)
                        c[k.strip().replace('-', '_')] = v.strip()
        except FileNotFoundError:
            pass
        c['spp'] = str(c['spp']).lower() in ('1', 'true', 'yes')
        c['full_after'] = int(c['full_after']) if c['full_after'] not in (None, '') else None
        return c

    def send(self, msg, framed=True):
        if framed and self.c['spp']:
            msg = b'\xbd' + len(msg).to_bytes(2, 'little') + msg
        os.write(self.fd, msg)
        self.last = time.time()
        log('>', msg[:40], len(msg))

    # ---- how long the message at the front of buf is in this state (0: not complete yet) ----
    def need(self):
        b = self.buf
        fixed = {'app': 103, 'password': 6, 'bt_mac': 12, 'bt_pin': 14}.get(self.state)
        if fixed:
            return fixed if len(b) >= fixed else 0
        if self.state == 'lookup' and self.c['spp']:
            n = b[1] * 256 + b[2] if len(b) >= 3 else 0
            return n if 3 <= n <= len(b) else 0
        if self.state == 'idle' and b[:1] == b'\x02':
            return 15 if len(b) >= 15 else 0
        ends = [i for i in (b.find(b'\r'), b.find(b'\x80') if self.state == 'idle' else -1) if i >= 0]
        return min(ends) + 1 if ends else 0

    def feed(self, data):
        self.buf += data
        self.last = time.time()
        while self.buf:
            n = self.need()
            if not n:
                break
            msg, self.buf = self.buf[:n], self.buf[n:]
            log('<', msg[:40], len(msg), self.state)
            getattr(self, 'on_' + self.state)(msg)

    def tick(self):
        quiet = time.time() - self.last
        if self.buf and quiet > 0.3:
            log('dropped partial', self.buf[:40], len(self.buf), self.state)
            self.buf = b''
            if self.state == 'app':
                self.send(NAK)
        if self.state == 'records' and self.lone_ack and quiet > 1.0:
            self.lone_ack = False         # no records and the PC did not answer the bare ACK
            self.send_record()
        elif self.state != 'idle' and quiet > 3.0:
            log('timeout in', self.state)
            self.state = 'idle'

    # ---- idle: commands ----
    def on_idle(self, msg):
        self.c = self.config()
        after_version, self.version_at = time.time() - self.version_at < 2.0, 0.0
        if msg.endswith(b'VERSION\r'):
            self.send(self.c['version'].encode() + b'\r')
            self.version_at = time.time()
        elif msg.endswith(b'ZEBEX.\x80') or (msg.endswith(b'CIPHER\r') and after_version):
            self.frames, self.frame_no, self.state = (PACKAGES if msg.endswith(b'\x80') else 300), 0, 'app'
            open(self.path('image.bin'), 'wb').close()
            self.send(ACK)
        elif msg.endswith(b'CIPHER\r') or msg.endswith(b'ZEBEX.\r'):
            self.lines, self.state = 0, 'lookup'
            self.send(ACK)
        elif msg.endswith(b'AGXUP#\r'):
            self.state = 'password'
            self.send(b'ASKPASSWORD\r')
        elif msg.endswith(b'READ\r'):
            self.start_records()
        elif msg == BT_PARAM:
            self.bt_setup()
        else:
            log('unknown command', msg)

    # ---- send application ----
    def on_app(self, frame):
        data, s = frame[:100], sum16(frame[:100])
        if frame[100] != s >> 8 or frame[101] != s & 0xFF or frame[102] != self.frame_no & 0xFF:
            self.send(NAK)
            return
        with open(self.path('image.bin'), 'ab') as f:
            f.write(data)
        self.frame_no += 1
        if self.frame_no == self.frames:
            self.state = 'idle'
        self.send(ACK)

    # ---- upload application ----
    def on_password(self, msg):
        pwd = self.c['password'].encode()[:5]
        if msg == pwd + bytes(5 - len(pwd)) + b'\r':
            self.state = 'upload'
            self.send(b'v8000\r')
        else:
            self.state = 'idle'
            self.send(NAK)

    def on_upload(self, msg):
        if msg.endswith(b'VerACK\r'):
            i = 0
        elif msg.startswith(b'AGXTRAN#') and msg[8:-1].isdigit():
            i = int(msg[8:-1]) + 1
        else:
            self.state = 'idle'
            return self.on_idle(msg)
        if i >= PACKAGES:
            self.state = 'idle'
            return self.send(OVER)
        try:
            with open(self.path('image.bin'), 'rb') as f:
                image = f.read(PACKAGES * 100)
        except FileNotFoundError:
            image = b''
        data = (image + bytes(PACKAGES * 100))[i * 100:i * 100 + 100]
        s = sum16(data)
        self.send(data + bytes([s >> 8, s & 0xFF, i & 0xFF]))

    # ---- send lookup table ----
    def on_lookup(self, frame):
        data = frame[3:-3] if self.c['spp'] else frame[:-3]
        if frame == OVER or (len(frame) == 8 and frame[3:] == OVER):
            self.state = 'idle'
            return self.send(ACK)
        s = sum16(data)
        if frame[-3] != no_cr(s >> 8) or frame[-2] != no_cr(s & 0xFF):
            return self.send(NAK)
        if self.c['full_after'] is not None and self.lines >= self.c['full_after']:
            self.state = 'idle'
            return self.send(b'FUFF')
        with open(self.path('lookup.txt'), 'ab') as f:
            f.write(data + b'\n')
        self.lines += 1
        self.send(ACK)

    # ---- receive data records ----
    def start_records(self):
        self.records = []
        if self.c['records']:
            with open(self.c['records'], 'rb') as f:
                for line in f.read().split(b'\n'):
                    data = line[:-1] if line.endswith(b'\r') else line
                    if data:
                        rec = bytes([len(data) & 0xFF]) + data
                        s = sum(rec)
                        self.records.append(rec + bytes([no_cr(s & 0xFF), no_cr((s >> 8) & 0xFF), 0x0D]))
        self.good, n = list(self.records), int(self.c['bad_sum'] or 0)
        if 0 < n <= len(self.records):
            r = self.records[n - 1]
            self.records[n - 1] = r[:-3] + bytes([(r[-3] + 1) & 0xFF]) + r[-2:]
        self.rec_no, self.state, self.lone_ack = 0, 'records', not self.records
        self.send(ACK + (self.records[0] if self.records else b''))

    def send_record(self):
        if self.rec_no < len(self.records):
            self.send(self.records[self.rec_no])
        else:
            self.state = 'over'
            self.send(OVER)

    def on_records(self, msg):
        if msg == ACK:
            if self.lone_ack:
                self.lone_ack = False
            else:
                self.rec_no += 1
            self.send_record()
        elif msg == NAK:
            self.records[self.rec_no:self.rec_no + 1] = self.good[self.rec_no:self.rec_no + 1]
            self.send_record()
        else:
            self.state = 'idle'
            self.on_idle(msg)

    def on_over(self, msg):
        if msg in (ACK, NAK):
            self.send(OVER)
        elif msg.startswith(b'Time'):
            with open(self.path('time.log'), 'ab') as f:
                f.write(msg[:-1] + b'\n')
            self.state = 'idle'
        else:
            self.state = 'idle'
            self.on_idle(msg)

    # ---- Bluetooth settings (always unframed) ----
    def bt_setup(self):
        time.sleep(0.05)
        self.send(BT_ACK, False)
        time.sleep(0.1)
        mode = self.c['bt']
        if mode == 'master':
            self.state = 'bt_mac'
            self.send(b'\x02MPIN:' + self.c['pin'].encode()[:8].ljust(8, b'0') + b'\x03', False)
        elif mode == 'slave':
            self.state = 'bt_pin'
            self.send(b'\x02SMAC:' + bytes.fromhex(self.c['mac']) + b'\x03', False)
        else:
            self.send(b'\x02U\x03', False)
            self.bt_log('USB')
            time.sleep(0.6)
            self.send(BT_ACK, False)

    def bt_log(self, line):
        with open(self.path('bt.log'), 'a') as f:
            f.write(line + '\n')

    def on_bt_mac(self, msg):
        self.state = 'idle'
        if msg[:5] == b'\x02MAC:' and msg[-1:] == b'\x03':
            self.bt_log('MAC ' + msg[5:11].hex().upper())
            time.sleep(0.05)
            self.send(BT_ACK, False)

    def on_bt_pin(self, msg):
        self.state = 'idle'
        if msg[:5] == b'\x02PIN:' and msg[-1:] == b'\x03':
            self.bt_log('PIN ' + msg[5:13].decode('latin-1'))
            time.sleep(0.05)
            self.send(BT_ACK, False)

    def run(self):
        log('listening on', self.opts.port_file)
        while True:
            if select.select([self.fd], [], [], 0.05)[0]:
                self.feed(os.read(self.fd, 4096))
            else:
                self.tick()


def main():
    p = argparse.ArgumentParser(description='Stand-in for the portable barcode terminal.')
    p.add_argument('--port-file', required=True, help="the terminal's end of the pty pair")
    p.add_argument('--dir', required=True, help='state folder (image.bin, lookup.txt, bt.log, time.log, config)')
    p.add_argument('--version', default='VZ9K', choices=['VZ9K', 'V106'])
    p.add_argument('--password', default='')
    p.add_argument('--spp', action='store_true', help='prefix answers with BD lenLo lenHi')
    p.add_argument('--bt', default='master', choices=['master', 'slave', 'usb'])
    p.add_argument('--pin', default='12345678', help='8 ASCII characters (master)')
    p.add_argument('--mac', default='0011223344AB', help='12 hex digits (slave)')
    p.add_argument('--records', default='', help='file of data records, one per line')
    p.add_argument('--bad-sum', default=None, help='send data record N (1-based) once with a wrong sum')
    p.add_argument('--full-after', default=None, help='answer FUFF after this many lookup lines')
    opts = p.parse_args()
    os.makedirs(opts.dir, exist_ok=True)
    Terminal(opts).run()


if __name__ == '__main__':
    main()
