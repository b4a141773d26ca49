#!/usr/bin/env bash
# ./run.sh serves the page at http://127.0.0.1:8080/SysatroSessionLock.aspx until Ctrl-C;
# ./run.sh test starts the same, runs tests/test.sh against it and stops.
set -euo pipefail
cd "$(dirname "$0")"
site=$PWD/src pg=/usr/lib/postgresql/15/bin
type -P fastcgi-mono-server4 nginx chromium "$pg/initdb" >/dev/null || { apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-runtime libmono-system-web-extensions4.0-cil mono-fastcgi-server4 nginx-light postgresql-15 chromium; }
dotnet build -v q SessionLock.csproj

data=$(mktemp -d) pids=()
stop() {
    kill "${pids[@]}" 2>/dev/null || true
    runuser -u postgres -- "$pg/pg_ctl" -D "$data/pg" -m fast stop >/dev/null || true
    rm -rf "$data"
}
trap stop EXIT
trap 'exit 130' INT TERM
chown postgres "$data"
runuser -u postgres -- "$pg/initdb" -D "$data/pg" -A trust -U postgres >/dev/null
runuser -u postgres -- "$pg/pg_ctl" -D "$data/pg" -l "$data/pg.log" -w \
    -o "-k $data -p 5433 -c listen_addresses=127.0.0.1" start >/dev/null
psql -q -h 127.0.0.1 -p 5433 -U postgres -f src/App_Data/schema.sql -f stubs/kill_session.sql

PATH=$PWD/stubs:$PATH fastcgi-mono-server4 /applications=/:$site /socket=tcp:127.0.0.1:9123 &
pids+=($!)
cat > "$data/nginx.conf" <<CONF
daemon off; user root; pid $data/nginx.pid; error_log $data/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $data/body; fastcgi_temp_path $data/fastcgi;
    server {
        listen 127.0.0.1:8080;
        root $site;
        location / {
            fastcgi_pass 127.0.0.1:9123;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
CONF
nginx -e "$data/error.log" -c "$data/nginx.conf" &
pids+=($!)

if [ "${1:-}" = test ]; then bash tests/test.sh; else wait; fi
