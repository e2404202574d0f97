#!/bin/bash
# The outside services the game talks to, on loopback: PostgreSQL with the Parse Server (server/start.sh) and the
# time service (stubs/timeservice/). Installs what is missing first (Debian's postgresql, npm ci in server/).
#   scripts/services.sh start   starts them in the background, waits until each answers, and prints (only) the lines
#                               PARSE_SERVER_URL=...  TIME_SERVICE_URL=...   e.g.  export $(scripts/services.sh start)
#   scripts/services.sh stop    stops only what start started, by the pids kept in $CATPVP_RUN_DIR (default /tmp/catpvp-run)
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=${CATPVP_RUN_DIR:-/tmp/catpvp-run}
PG_DATA=${CATPVP_PG_DIR:-/tmp/catpvp-pg}/data
TIME_PORT=8089
pg_ctl() { runuser -u postgres -- "$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)/pg_ctl" "$@"; }
running() { [ -f "$RUN/$1.pid" ] && kill -0 "$(cat "$RUN/$1.pid")" 2>/dev/null; }
wait_for() # URL NAME: until it answers, while its process lives (60 s at most)
{
	for i in $(seq 600); do
		curl -sf -o /dev/null "$1" && return 0
		running "$2" || break
		sleep 0.1
	done
	echo "services: $2 does not answer at $1 (log: $RUN/$2.log)" >&2
	return 1
}
case "$1" in
start)
	ls /usr/lib/postgresql/*/bin/initdb >/dev/null 2>&1 || { apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql; } >&2
	[ -d "$ROOT/server/node_modules" ] || (cd "$ROOT/server" && npm ci --no-audit --no-fund) >&2
	mkdir -p "$RUN"
	if ! running parse; then
		! curl -s -o /dev/null http://127.0.0.1:1337/ || { echo "services: port 1337 is taken by another process" >&2; exit 1; }
		pg_ctl status -D "$PG_DATA" >/dev/null 2>&1 || touch "$RUN/postgres.ours"
		"$ROOT/server/start.sh" </dev/null >"$RUN/parse.log" 2>&1 &
		echo $! >"$RUN/parse.pid"
	fi
	if ! running time; then
		! curl -s -o /dev/null http://127.0.0.1:$TIME_PORT/ || { echo "services: port $TIME_PORT is taken by another process" >&2; exit 1; }
		node "$ROOT/stubs/timeservice/timeservice.js" $TIME_PORT </dev/null >"$RUN/time.log" 2>&1 &
		echo $! >"$RUN/time.pid"
	fi
	wait_for http://127.0.0.1:1337/parse/health parse
	wait_for http://127.0.0.1:$TIME_PORT/timestamp.php time
	echo PARSE_SERVER_URL=http://127.0.0.1:1337/parse/
	echo TIME_SERVICE_URL=http://127.0.0.1:$TIME_PORT/timestamp.php
	;;
stop)
	for name in parse time; do
		if running $name; then kill "$(cat "$RUN/$name.pid")"; fi
		rm -f "$RUN/$name.pid"
	done
	if [ -f "$RUN/postgres.ours" ] && pg_ctl status -D "$PG_DATA" >/dev/null 2>&1; then pg_ctl stop -D "$PG_DATA" -m fast >/dev/null; fi
	rm -f "$RUN/postgres.ours"
	;;
*)
	echo "usage: $0 start|stop" >&2
	exit 2
	;;
esac
