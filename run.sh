#!/bin/bash
# ./run.sh: installs what is missing, builds, starts PostgreSQL and serves the site on http://127.0.0.1:8080.
# ./run.sh test: the same on a fresh database, then the tests in tests/http.sh.
set -e
cd "$(dirname "$0")"
which fastcgi-mono-server4 nginx pg_ctlcluster curl >/dev/null ||
  { apt-get update; apt-get install -y mono-devel mono-fastcgi-server4 nginx-light postgresql curl; }
dotnet build src/HomeShop.csproj -nologo -v q
pg_ctlcluster 15 main start 2>/dev/null || true
su postgres -c "psql -qc \"ALTER USER postgres PASSWORD 'postgres'\""
[ "$1" = test ] && su postgres -c "dropdb --if-exists homeshop"
pkill -f 'fastcgi-mono-server4|nginx -c' || true
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > /tmp/homeshop.log 2>&1 &
nginx -c "$PWD/nginx.conf" &
[ "$1" = test ] || { echo "Serving http://127.0.0.1:8080/homeShop/Home"; wait; exit; }
for i in $(seq 90); do curl -sf -o /dev/null http://127.0.0.1:8080/homeShop/Home && break; sleep 2; done
status=0
bash tests/http.sh || status=$?
pkill -f 'fastcgi-mono-server4|nginx -c' || true
exit $status
