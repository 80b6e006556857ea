#!/bin/bash
# Stops the Active Directory stand-in that start.sh started.
STATE=/var/lib/er-directory
[ -f "$STATE/slapd.pid" ] || { echo "directory: not running"; exit 0; }
PID=$(cat "$STATE/slapd.pid")
kill "$PID" 2>/dev/null
for i in $(seq 50); do
    kill -0 "$PID" 2>/dev/null || break
    sleep 0.2
done
rm -f "$STATE/slapd.pid"
echo "directory: stopped"
