#!/usr/bin/env python3
"""Builds the packed files under Assets/ from the readable sources in Assets/Source/.

Source/GameData/sheets.txt   sheet names in fcE_DATAINFO_TYPE order; Source/GameData/<Sheet>.tsv holds a sheet's
                             rows (line 1 column names, line 2 types int/string/float/bool/stringTrans, then rows).
                             A sheet with no .tsv is written empty.
Source/Text/<Name>.tsv       text tables: key<TAB>value per line, GameText_<LANG>.tsv and GameStartText_<LANG>.tsv per
                             language (the CDN's Korean game text has no language suffix).
Source/Bundles/<bundle>/     the files of one asset bundle (a zip): *.tsv sheets become the game's ".txt" sheet
                             format (cells joined by TAB + ','), *.prefab.txt views and other files go in as they are.
Outputs: real/ (CDN: version files, *.compress, expansion file), real/Android/BundleInfoList.compress,
StreamingAssets/ (the installed bundles and their list), Resources/Global/GameStartText/ (built-in start text).
"""
import hashlib
import io
import lzma
import os
import struct
import zipfile

HERE = os.path.dirname(os.path.abspath(__file__))
SRC = os.path.join(HERE, 'Source')
CDN = os.path.join(HERE, 'real')
STREAMING = os.path.join(HERE, 'StreamingAssets')
LANGS = sorted(f[len('GameText_'):-4] for f in os.listdir(os.path.join(SRC, 'Text')) if f.startswith('GameText_'))
DATA_VERSION = 7
TEXT_VERSION = 7
START_TEXT_VERSION = 2
TYPES = {'int': 1, 'string': 2, 'float': 3, 'bool': 4, 'stringTrans': 5}


def write(path, data):
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, 'wb') as f:
        f.write(data if isinstance(data, bytes) else data.encode('utf-8'))


def fc_string(s):
    b = s.encode('utf-16-le')
    return struct.pack('<i', len(b) // 2) + b


def net_string(s):
    b = s.encode('utf-8')
    n, out = len(b), bytearray()
    while n >= 0x80:
        out.append((n & 0x7f) | 0x80)
        n >>= 7
    out.append(n)
    return bytes(out) + b


def compress(data):
    packed = bytearray(lzma.compress(data, format=lzma.FORMAT_ALONE))
    packed[5:13] = struct.pack('<q', len(data))
    return bytes(packed)


def read_tsv(path):
    with open(path, encoding='utf-8') as f:
        return [line.rstrip('\r\n').split('\t') for line in f if line.strip() and not line.startswith('#')]


def value(kind, cell):
    if kind == 1:
        return struct.pack('<i', int(cell or 0))
    if kind == 3:
        return struct.pack('<f', float(cell or 0))
    if kind == 4:
        return struct.pack('<?', cell.strip().lower() == 'true')
    return fc_string(cell.replace('\\n', '\n'))


def game_data():
    with open(os.path.join(SRC, 'GameData', 'sheets.txt')) as f:
        names = [n.strip() for n in f if n.strip()]
    out = [struct.pack('<ii', DATA_VERSION, len(names))]
    for name in names:
        path = os.path.join(SRC, 'GameData', name + '.tsv')
        rows = read_tsv(path) if os.path.exists(path) else [[], []]
        columns, kinds, data = rows[0], [TYPES[t] for t in rows[1]], rows[2:]
        keys = [int(r[columns.index('Key')]) for r in data]
        out.append(fc_string(name) + struct.pack('<i', len(columns)))
        for c, (column, kind) in enumerate(zip(columns, kinds)):
            out.append(fc_string(column) + struct.pack('<ii', kind, len(data)))
            for key, row in zip(keys, data):
                out.append(struct.pack('<i', key) + value(kind, row[c] if c < len(row) else ''))
    return b''.join(out)


def text_table(name):
    rows = read_tsv(os.path.join(SRC, 'Text', name + '.tsv'))
    return struct.pack('<i', len(rows)) + b''.join(fc_string(r[0]) + fc_string('\t'.join(r[1:])) for r in rows)


def bundle(folder):
    buf, names = io.BytesIO(), []
    with zipfile.ZipFile(buf, 'w', zipfile.ZIP_DEFLATED) as z:
        for file in sorted(os.listdir(folder)):
            with open(os.path.join(folder, file), 'rb') as f:
                data = f.read()
            if file.endswith('.tsv'):
                file = file[:-4] + '.txt'
                lines = data.decode('utf-8').splitlines()
                data = '\r\n'.join('\t,'.join(l.split('\t')) for l in lines if l and not l.startswith('#')).encode('utf-8')
            z.writestr(zipfile.ZipInfo(file, (1980, 1, 1, 0, 0, 0)), data)
            names.append(file[:-4] if file.endswith('.prefab.txt') else file)
    return buf.getvalue(), names


def main():
    versions = {'GameData_Client': DATA_VERSION, 'GameText': TEXT_VERSION, 'GameStartText': START_TEXT_VERSION}
    for name, version in versions.items():
        write(os.path.join(CDN, name + '.txt'), str(version))
    write(os.path.join(CDN, 'GameData_Client.compress'), compress(game_data() + struct.pack('<i', DATA_VERSION)))
    for lang in LANGS:
        text_name = 'GameText' if lang == 'KOR' else 'GameText_' + lang
        write(os.path.join(CDN, text_name + '.compress'), compress(text_table('GameText_' + lang) + struct.pack('<i', TEXT_VERSION)))
        start_text = text_table('GameStartText_' + lang) + struct.pack('<i', START_TEXT_VERSION)
        write(os.path.join(CDN, 'GameStartText_%s.compress' % lang), compress(start_text))
        write(os.path.join(HERE, 'Resources', 'Global', 'GameStartText', 'GameStartText_%s.bytes' % lang), start_text)
    write(os.path.join(CDN, 'expansion_1.bytes'), 'expansion file placeholder\n')

    entries = []
    root = os.path.join(SRC, 'Bundles')
    for name in sorted(os.listdir(root)):
        data, assets = bundle(os.path.join(root, name))
        write(os.path.join(STREAMING, name), data)
        entries.append(net_string(name) + net_string(hashlib.md5(data).hexdigest()) + struct.pack('<qi', len(data), len(assets))
                       + b''.join(net_string(a) for a in assets))
    bundle_list = compress(struct.pack('<i', len(entries)) + b''.join(entries))
    write(os.path.join(CDN, 'Android', 'BundleInfoList.compress'), bundle_list)
    write(os.path.join(STREAMING, 'BundleInfoList.compress'), bundle_list)


if __name__ == '__main__':
    main()
