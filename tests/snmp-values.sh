#!/bin/sh
# pass script for snmpd: fixed values of each integer type under .1.3.6.1.4.1.99999.1.N.0
B=.1.3.6.1.4.1.99999.1
get() { case "$1" in
 $B.1.0) printf '%s\ninteger\n-5\n' "$1";;
 $B.2.0) printf '%s\ncounter\n4294967295\n' "$1";;
 $B.3.0) printf '%s\ngauge\n200\n' "$1";;
 $B.4.0) printf '%s\ntimeticks\n12345\n' "$1";;
 $B.5.0) printf '%s\ncounter64\n18446744073709551615\n' "$1";;
 *) return 1;; esac; }
if [ "$1" = "-g" ]; then get "$2"; fi
