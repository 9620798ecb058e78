#!/usr/bin/env bash
# Stand-in for the serial Zebra printer: a pty whose far end socat writes to a file, so that a run can read
# the labels. Point clsTools.Com (the "Com" setting in MIVOBEX.exe.config) at PORT, and start the program
# with LD_PRELOAD=stubs/printer/ptyshim.so (built here), since Mono's SerialPort cannot open a plain pty.
# Usage: bash stubs/printer/start.sh [PORT] [RECEIVED_FILE]   (defaults /tmp/mivobex-printer, /tmp/mivobex-printer.txt)
set -e
dir=$(cd "$(dirname "$0")" && pwd)
port=${1:-/tmp/mivobex-printer}
out=${2:-/tmp/mivobex-printer.txt}
gcc -shared -fPIC -O2 -o "$dir/ptyshim.so" "$dir/ptyshim.c" -ldl
socat -u PTY,link="$port",rawer OPEN:"$out",creat,append &
echo $! >> /tmp/mivobex-standins.pids
for _ in $(seq 50); do [ -e "$port" ] && break; sleep 0.1; done
# Holding the pty open keeps socat going after the program closes the port.
sleep infinity 3<>"$port" &
echo $! >> /tmp/mivobex-standins.pids
echo "printer stand-in: $port -> $out"
