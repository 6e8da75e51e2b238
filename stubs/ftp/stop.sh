#!/usr/bin/env bash
# Stops the FTP update server stand-in that start.sh started.
run="${TMPDIR:-/tmp}/autoupdate-ftp"
[ -f "$run.pid" ] && kill "$(cat "$run.pid")" 2>/dev/null; rm -f "$run.pid"
