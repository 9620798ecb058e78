#!/usr/bin/env python3
"""Stand-in for the company's Microsoft SQL Server: a small TDS 7.4 listener on 127.0.0.1 that runs what
MIVOBEX sends through Mono's System.Data.SqlClient (SQL batches, sp_executesql calls with parameters,
begin/commit/rollback) on SQLite, and answers errors as SQL errors.
Usage: python3 tds_server.py PORT DATABASE_FILE   (a new database file gets schema.sql beside this file)"""
import datetime, decimal, os, re, socketserver, sqlite3, struct, sys

BASE = datetime.datetime(1900, 1, 1)
TURKCE = bytes.fromhex('1f04d00000')  # Turkish_CI_AS


def b_varchar(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def us_varchar(s):
    return struct.pack('<H', len(s)) + s.encode('utf-16-le')


def token(t, body):
    return struct.pack('<BH', t, len(body)) + body


def done(status=0x10, cmd=0xC1, count=0):
    return struct.pack('<BHHQ', 0xFD, status, cmd, count)


def envchange(typ, new=b'', old=b''):
    return token(0xE3, bytes([typ, len(new)]) + new + bytes([len(old)]) + old)


def error(msg):
    return token(0xAA, struct.pack('<iBB', 50000, 1, 16) + us_varchar(msg[:2000]) + b_varchar('MIVOBEX')
                 + b_varchar('') + struct.pack('<i', 1)) + done(0x02, 0, 0)


def turkce_katla(s):
    return s.replace('I', 'ı').replace('İ', 'i').lower()


def tarih_metni(d):
    return d.strftime('%Y-%m-%d %H:%M:%S.%f')[:-3]


def tarih_oku(b):
    try:
        return datetime.datetime.fromisoformat(b.decode())
    except ValueError:
        return b.decode()


for ad in ('DECIMAL', 'NUMERIC', 'MONEY'):
    sqlite3.register_converter(ad, lambda b: decimal.Decimal(b.decode()))
sqlite3.register_converter('BIT', lambda b: b not in (b'0', b''))
sqlite3.register_converter('DATETIME', tarih_oku)


def parametre_oku(data, pos):
    """One TYPE_INFO and value of an RPC parameter; gives (value, next position)."""
    t = data[pos]
    if t in (0x26, 0x68, 0x6D, 0x6F):  # INTN, BITN, FLTN, DATETIMN
        n = data[pos + 2]
        v, pos = data[pos + 3:pos + 3 + n], pos + 3 + n
        if n == 0:
            return None, pos
        if t == 0x26:
            return int.from_bytes(v, 'little', signed=True), pos
        if t == 0x68:
            return v[0], pos
        if t == 0x6D:
            return struct.unpack('<d' if n == 8 else '<f', v)[0], pos
        gun, tik = struct.unpack('<iI', v)
        return tarih_metni(BASE + datetime.timedelta(days=gun, milliseconds=tik * 10 / 3)), pos
    if t in (0x6A, 0x6C):  # DECIMALN, NUMERICN: bound as a number
        olcek, n = data[pos + 3], data[pos + 4]
        v, pos = data[pos + 5:pos + 5 + n], pos + 5 + n
        if n == 0:
            return None, pos
        d = decimal.Decimal(int.from_bytes(v[1:], 'little')).scaleb(-olcek)
        return float(d if v[0] == 1 else -d), pos
    if t in (0xE7, 0xEF):  # NVARCHAR, NCHAR
        n = struct.unpack('<H', data[pos + 8:pos + 10])[0]
        if n == 0xFFFF:
            return None, pos + 10
        return data[pos + 10:pos + 10 + n].decode('utf-16-le'), pos + 10 + n
    raise ValueError('desteklenmeyen parametre tipi 0x%02X' % t)


def kolon_tipi(degerler):
    turler = {type(v) for v in degerler if v is not None}
    if not turler or str in turler or bytes in turler:
        return 'str', b'\xe7\x40\x1f' + TURKCE
    if datetime.datetime in turler:
        return 'dt', b'\x6f\x08'
    if decimal.Decimal in turler:
        return 'dec', b'\x6a\x11\x26\x04'
    if float in turler:
        return 'flt', b'\x6d\x08'
    if turler == {bool}:
        return 'bit', b'\x68\x01'
    return 'int', b'\x26\x08'


def deger_yaz(tip, v):
    if v is None:
        return b'\xff\xff' if tip == 'str' else b'\x00'
    if tip == 'str':
        b = str(v).encode('utf-16-le')
        return struct.pack('<H', len(b)) + b
    if tip == 'dt':
        fark = v - BASE
        return b'\x08' + struct.pack('<iI', fark.days, round((fark.seconds + fark.microseconds / 1e6) * 300))
    if tip == 'dec':
        d = decimal.Decimal(str(v))
        return b'\x11' + bytes([0 if d < 0 else 1]) + int((abs(d) * 10000).to_integral_value()).to_bytes(16, 'little')
    if tip == 'flt':
        return b'\x08' + struct.pack('<d', float(v))
    if tip == 'bit':
        return b'\x01' + bytes([1 if v else 0])
    return b'\x08' + struct.pack('<q', int(v))


class TdsHandler(socketserver.StreamRequestHandler):
    def setup(self):
        super().setup()
        self.db = sqlite3.connect(self.server.dosya, timeout=30, isolation_level=None,
                                  detect_types=sqlite3.PARSE_DECLTYPES, check_same_thread=False)
        self.db.create_function('GETDATE', 0, lambda: tarih_metni(datetime.datetime.now()))
        self.db.create_collation('Turkish_CI_AS', lambda a, b: (turkce_katla(a) > turkce_katla(b)) - (turkce_katla(a) < turkce_katla(b)))

    def finish(self):
        self.db.close()
        super().finish()

    def mesaj_oku(self):
        tip, veri, durum = None, b'', 0
        while True:
            baslik = self.rfile.read(8)
            if len(baslik) < 8:
                return None, None, 0
            tip, durum = baslik[0], durum | baslik[1]
            veri += self.rfile.read(struct.unpack('>H', baslik[2:4])[0] - 8)
            if baslik[1] & 0x01:
                return tip, veri, durum

    def gonder(self, veri):
        for i in range(0, max(len(veri), 1), 4088):
            parca = veri[i:i + 4088]
            son = i + 4088 >= len(veri)
            self.wfile.write(struct.pack('>BBHHBB', 0x04, 1 if son else 0, len(parca) + 8, 0, i // 4088 + 1, 0) + parca)
        self.wfile.flush()

    def handle(self):
        while True:
            tip, veri, durum = self.mesaj_oku()
            if tip is None:
                return
            if durum & 0x08 and self.db.in_transaction:  # a pooled connection is reset
                self.db.execute('ROLLBACK')
            try:
                self.gonder(self.cevap(tip, veri))
            except Exception as ex:
                self.gonder(error(str(ex)))

    def cevap(self, tip, veri):
        if tip == 0x12:  # PRELOGIN: VERSION, ENCRYPTION not supported, INSTOPT, THREADID, MARS
            secenekler = [(0, b'\x0f\x00\x07\xd0\x00\x00'), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
            bas, govde = b'', b''
            for t, v in secenekler:
                bas += struct.pack('>BHH', t, 5 * len(secenekler) + 1 + len(govde), len(v))
                govde += v
            return bas + b'\xff' + govde
        if tip == 0x10:  # LOGIN7
            ack = b'\x01\x74\x00\x00\x04' + b_varchar('Microsoft SQL Server') + b'\x0f\x00\x07\xd0'
            return envchange(7, TURKCE) + token(0xAD, ack) + done(0, 0, 0)
        if tip == 0x06:  # attention
            return done(0x20, 0, 0)
        bas = struct.unpack('<I', veri[:4])[0]
        if tip == 0x01:  # SQL batch
            return self.calistir(veri[bas:].decode('utf-16-le'), {})
        if tip == 0x0E:  # transaction manager
            istek, kimlik = struct.unpack('<H', veri[bas:bas + 2])[0], struct.pack('<Q', 1)
            if istek == 5:
                self.db.execute('BEGIN IMMEDIATE')
                return envchange(8, kimlik) + done(0, 0, 0)
            if self.db.in_transaction:
                self.db.execute('COMMIT' if istek == 7 else 'ROLLBACK')
            return envchange(9 if istek == 7 else 10, b'', kimlik) + done(0, 0, 0)
        if tip == 0x03:  # RPC: sp_executesql (statement, declarations, then the parameters)
            pos = bas + 4 if veri[bas:bas + 2] == b'\xff\xff' else bas + 2 + 2 * struct.unpack('<H', veri[bas:bas + 2])[0]
            pos += 2
            parametreler = []
            while pos < len(veri):
                ad = veri[pos + 1:pos + 1 + 2 * veri[pos]].decode('utf-16-le')
                deger, pos = parametre_oku(veri, pos + 2 + 2 * veri[pos])
                parametreler.append((ad, deger))
            return self.calistir(parametreler[0][1], {ad[1:]: v for ad, v in parametreler[2:]})
        raise ValueError('desteklenmeyen paket tipi 0x%02X' % tip)

    def calistir(self, sql, degerler):
        sql = re.sub(r'(?i)\bwith\s*\(\s*nolock\s*\)', '', sql)
        sql = re.sub(r'(?i)\bisnull\s*\(', 'IFNULL(', sql)
        imlec = self.db.execute(sql, degerler)
        if imlec.description is None:
            return done(0x10, 0xC5, max(imlec.rowcount, 0))
        satirlar = imlec.fetchall()
        tipler = [kolon_tipi([s[i] for s in satirlar]) for i in range(len(imlec.description))]
        cevap = b'\x81' + struct.pack('<H', len(tipler))
        for (tip, bilgi), d in zip(tipler, imlec.description):
            cevap += b'\x00\x00\x00\x00\x01\x00' + bilgi + b_varchar(d[0])
        for s in satirlar:
            cevap += b'\xd1' + b''.join(deger_yaz(tip, v) for (tip, _), v in zip(tipler, s))
        return cevap + done(0x10, 0xC1, len(satirlar))


class TdsServer(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == '__main__':
    port, dosya = int(sys.argv[1]), sys.argv[2]
    if not os.path.exists(dosya):
        with sqlite3.connect(dosya) as db, open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'schema.sql'), encoding='utf-8') as f:
            db.executescript(f.read())
    sunucu = TdsServer(('127.0.0.1', port), TdsHandler)
    sunucu.dosya = dosya
    print('SQL Server stand-in on 127.0.0.1:%d, database %s' % (port, dosya), flush=True)
    sunucu.serve_forever()
