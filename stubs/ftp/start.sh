#!/usr/bin/env bash
# Starts the FTP update server stand-in (server.py [folder to serve]) in the background; stop.sh stops it.
# Log and pid go to ${TMPDIR:-/tmp}/autoupdate-ftp.{log,pid}.
set -eu
run="${TMPDIR:-/tmp}/autoupdate-ftp"
if [ -f "$run.pid" ] && kill -0 "$(cat "$run.pid")" 2>/dev/null; then exit 0; fi
/usr/bin/python3 "$(dirname "$0")/server.py" "$@" >"$run.log" 2>&1 &
echo $! >"$run.pid"
for i in $(seq 50); do grep -q listening "$run.log" && exit 0; sleep 0.1; done
cat "$run.log" >&2; exit 1
