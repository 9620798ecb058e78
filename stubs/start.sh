#!/usr/bin/env bash
# Starts the stand-ins on this machine: the SQL Server stand-in on 127.0.0.1:14330 (database file
# stubs/sqlserver/LANRERO_SUNUCU.db, made with the demo rows when missing) and the printer stand-in
# (/tmp/mivobex-printer, received labels in /tmp/mivobex-printer.txt). bash stubs/stop.sh stops them.
set -e
dir=$(cd "$(dirname "$0")" && pwd)
python3 "$dir/sqlserver/tds_server.py" 14330 "$dir/sqlserver/LANRERO_SUNUCU.db" &
echo $! >> /tmp/mivobex-standins.pids
for _ in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/14330) 2>/dev/null && break; sleep 0.1; done
bash "$dir/printer/start.sh"
