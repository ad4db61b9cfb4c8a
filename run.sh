#!/usr/bin/env bash
# Installs what is missing, starts MariaDB, loads the schema, builds and starts the site at http://127.0.0.1:8080/.
# bash run.sh       keeps the site running (Ctrl-C stops it)
# bash run.sh test  runs the tests against it, then stops it
set -euo pipefail
cd "$(dirname "$0")"
export DEBIAN_FRONTEND=noninteractive
missing=""
command -v mono >/dev/null || missing+=" mono-devel"
command -v fastcgi-mono-server4 >/dev/null || missing+=" mono-fastcgi-server4"
command -v nginx >/dev/null || missing+=" nginx-light"
command -v mariadbd >/dev/null || missing+=" mariadb-server"
if [ -n "$missing" ]; then
    apt-get update && apt-get install -y $missing
fi
service mariadb start
mysql < db/schema.sql
dotnet build src/DalnoTra.csproj
mkdir -p .run
if [ -f .run/nginx.pid ]; then nginx -p "$PWD" -c host/nginx.conf -s stop || true; fi
pkill -f "fastcgi-mono-server4.exe /applications=/:$PWD/src" || true
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > .run/fastcgi.log 2>&1 &
site=$!
trap 'kill $site; nginx -p "$PWD" -c host/nginx.conf -s stop' EXIT
nginx -p "$PWD" -c host/nginx.conf
# The first request compiles the views.
for i in $(seq 120); do curl -sf -o /dev/null http://127.0.0.1:8080/ && break; sleep 2; done
if [ "${1:-}" = test ]; then
    dotnet test tests/DalnoTra.Tests
else
    echo "DalnoTra runs at http://127.0.0.1:8080/"
    wait $site
fi
