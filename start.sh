#!/bin/bash
# Builds the site and starts it at http://127.0.0.1:$PORT/ (default 8080): installs what is
# missing from Debian's packages, starts MariaDB and loads db/schema.sql, then starts
# fastcgi-mono-server4 (on 127.0.0.1:$FCGI_PORT) behind nginx. Returns once the site answers.
set -e
cd "$(dirname "$0")"
ROOT=$(pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
RUN=$ROOT/.run
mkdir -p "$RUN"

missing=""
for pkg in mono-complete mono-fastcgi-server4 nginx-light mariadb-server; do
    dpkg -s "$pkg" >/dev/null 2>&1 || missing="$missing $pkg"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi

dotnet build src/sybevan.csproj -nologo -v q

if ! mysqladmin -u root status >/dev/null 2>&1; then
    service mariadb start
fi
mysql -u root < db/schema.sql

# Mono on Linux finds the Windows zone id the pages ask for through TZDIR.
mkdir -p "$RUN/zoneinfo"
ln -sfn /usr/share/zoneinfo/Asia/Kolkata "$RUN/zoneinfo/India Standard Time"

pkill -f "fastcgi-mono-server4.exe.*127.0.0.1:$FCGI_PORT" && sleep 2 || true
TZDIR="$RUN/zoneinfo" MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" \
    /socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN/fastcgi.log" 2>&1 &

cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_max_body_size 10m;
    server {
        listen 127.0.0.1:$PORT;
        root $ROOT/src;
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
if [ -f "$RUN/nginx.pid" ] && kill -0 "$(cat "$RUN/nginx.pid")" 2>/dev/null; then
    nginx -c "$RUN/nginx.conf" -s reload
else
    nginx -c "$RUN/nginx.conf"
fi

for i in $(seq 1 120); do
    if curl -s -o /dev/null -m 60 "http://127.0.0.1:$PORT/Account/Login.aspx"; then
        code=$(curl -s -o /dev/null -w '%{http_code}' -m 120 "http://127.0.0.1:$PORT/Account/Login.aspx")
        if [ "$code" = "200" ]; then
            echo "The site is up at http://127.0.0.1:$PORT/"
            exit 0
        fi
    fi
    sleep 1
done
echo "The site did not answer; see $RUN/fastcgi.log" >&2
exit 1
