#!/usr/bin/env bash
# ./run.sh start  serves the site on http://127.0.0.1:8080/ until stopped (Ctrl-C).
# ./run.sh test   builds, creates the database afresh, starts the site and runs the browser tests.
set -euo pipefail
cd "$(dirname "$0")"
mode=${1:-}
[ "$mode" = start ] || [ "$mode" = test ] || { echo "usage: ./run.sh start|test" >&2; exit 2; }

# Debian's packages and the tests' npm packages, where missing.
missing=""
for p in curl mono-devel mono-fastcgi-server4 nginx-light mariadb-server mariadb-client chromium; do
  dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi
if [ "$mode" = test ] && [ ! -d tests/node_modules ]; then
  (cd tests && npm ci --silent)
fi

# The database, created from db/ when it is not there yet, or always for the tests.
service mariadb start >/dev/null
if [ "$mode" = test ] || ! mysql -e "USE labdb" 2>/dev/null; then
  mysql -e "DROP DATABASE IF EXISTS labdb; CREATE DATABASE labdb;
    CREATE USER IF NOT EXISTS 'lab'@'localhost' IDENTIFIED BY 'lab'; GRANT ALL ON labdb.* TO 'lab'@'localhost';"
  mysql labdb < db/schema.sql
  mysql labdb < db/seed.sql
fi

dotnet build LabSystem.csproj -nologo -v q

# The site: fastcgi-mono-server4 behind nginx, both stopped when this script ends.
mkdir -p .run
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > .run/mono.log 2>&1 &
nginx -p "$PWD/" -c "$PWD/nginx.conf" &
trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT
trap 'exit 130' INT TERM
for i in $(seq 60); do
  curl -sf -o /dev/null http://127.0.0.1:8080/frmLogin.aspx && break
  sleep 1
done

if [ "$mode" = start ]; then
  echo "Serving http://127.0.0.1:8080/frmTestParaMaster.aspx (Ctrl-C stops it)"
  wait
else
  (cd tests && node --test)
fi
