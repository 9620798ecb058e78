#!/usr/bin/env bash
# Stops the stand-ins that stubs/start.sh started.
[ -f /tmp/mivobex-standins.pids ] && kill $(cat /tmp/mivobex-standins.pids) 2>/dev/null
rm -f /tmp/mivobex-standins.pids
exit 0
