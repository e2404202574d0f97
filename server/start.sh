#!/bin/bash
# Runs the game's Parse Server (npm parse-server) on http://127.0.0.1:1337/parse/ with appId YOUR_APPLICATION_ID,
# backed by a local PostgreSQL: makes the cluster with initdb (as user postgres) under $CATPVP_PG_DIR
# (default /tmp/catpvp-pg) if absent, starts it on 127.0.0.1:5433 with pg_ctl, creates the database catpvp,
# then runs parse-server in the foreground. scripts/services.sh starts it in the background and stops it.
set -e
cd "$(dirname "$0")"
PG_DIR=${CATPVP_PG_DIR:-/tmp/catpvp-pg}
PG_PORT=5433
PG_BIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
pg() { runuser -u postgres -- "$PG_BIN/$1" "${@:2}"; }
install -d -o postgres -g postgres -m 700 "$PG_DIR"
[ -f "$PG_DIR/data/PG_VERSION" ] || pg initdb -D "$PG_DIR/data" -U postgres -A trust >/dev/null
pg pg_ctl -D "$PG_DIR/data" status >/dev/null ||
	pg pg_ctl -D "$PG_DIR/data" -l "$PG_DIR/postgres.log" -w -o "-p $PG_PORT -k $PG_DIR -c listen_addresses=127.0.0.1" start >/dev/null
pg psql -h 127.0.0.1 -p $PG_PORT -U postgres -tAc "SELECT 1 FROM pg_database WHERE datname = 'catpvp'" | grep -q 1 ||
	pg createdb -h 127.0.0.1 -p $PG_PORT -U postgres catpvp
export PARSE_SERVER_APPLICATION_ID=YOUR_APPLICATION_ID PARSE_SERVER_MASTER_KEY=catpvp-local-master-key \
	PARSE_SERVER_DATABASE_URI=postgres://postgres@127.0.0.1:$PG_PORT/catpvp PARSE_SERVER_HOST=127.0.0.1 PORT=1337 \
	PARSE_SERVER_MOUNT_PATH=/parse PARSE_SERVER_URL=http://127.0.0.1:1337/parse PARSE_SERVER_ALLOW_CLIENT_CLASS_CREATION=true \
	PARSE_SERVER_LOGS_FOLDER="$PG_DIR/parse-logs"
exec node node_modules/parse-server/bin/parse-server
