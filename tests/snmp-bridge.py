#!/usr/bin/env python3
# pass script for snmpd: serves bridge tables (BRIDGE-MIB, Q-BRIDGE-MIB), which stock snmpd lacks,
# from the file named first on its command line: one "OID TYPE VALUE" a line.
import sys

def key(oid):
    return tuple(int(x) for x in oid.strip('.').split('.'))

rows = {}
for line in open(sys.argv[1]):
    if line.strip():
        oid, typ, val = line.split(None, 2)
        rows[key(oid)] = (typ, val.strip())
op, oid = sys.argv[2], key(sys.argv[3])
hit = oid if op == '-g' and oid in rows else None
if op == '-n':
    hit = next((k for k in sorted(rows) if k > oid), None)
if hit:
    print('.' + '.'.join(map(str, hit)))
    print(rows[hit][0])
    print(rows[hit][1])
