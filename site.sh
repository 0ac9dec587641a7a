#!/usr/bin/env bash
# The site's one command.
#   bash site.sh start   installs what is missing, builds web/Bin, starts MariaDB (loading db/schema.sql
#                        and db/seed.sql into an empty database), the FastCGI server and nginx on
#                        $SITE_HOST:$SITE_PORT (default 127.0.0.1:8080)
#   bash site.sh test    starts the site on a fresh database and runs the tests in tests/
#   bash site.sh stop    stops the FastCGI server and nginx
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
SITE_HOST=${SITE_HOST:-127.0.0.1}
SITE_PORT=${SITE_PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
RUN=$ROOT/.run/$SITE_PORT
DB=hosting

install() {
  local missing=()
  for p in mono-complete mono-fastcgi-server4 nginx-light mariadb-server libgdiplus iputils-ping; do
    dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
  done
  if [ ${#missing[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
  fi
}

database() {
  if ! mariadb-admin ping >/dev/null 2>&1; then
    service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
    for _ in $(seq 60); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
  fi
  mariadb -e "create database if not exists $DB character set utf8mb4;
    create user if not exists 'hosting'@'localhost' identified by 'hosting';
    create user if not exists 'hosting'@'127.0.0.1' identified by 'hosting';
    grant all on $DB.* to 'hosting'@'localhost'; grant all on $DB.* to 'hosting'@'127.0.0.1';"
  if [ -z "$(mariadb -N -e "show tables" $DB)" ]; then
    mariadb $DB < db/schema.sql
    mariadb $DB < db/seed.sql
  fi
}

stop() {
  for f in "$RUN/nginx.pid" "$RUN/fastcgi.pid"; do
    if [ -f "$f" ]; then
      pid=$(cat "$f"); kill "$pid" 2>/dev/null || true
      while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
      rm -f "$f"
    fi
  done
}

start() {
  install
  dotnet build build/Bin.csproj -nologo -v q >/dev/null
  database
  stop
  mkdir -p "$RUN"
  PATH=$ROOT/stubs:$PATH nohup fastcgi-mono-server4 /applications=/:"$ROOT/web" /socket=tcp:127.0.0.1:$FCGI_PORT \
    > "$RUN/fastcgi.log" 2>&1 &
  echo $! > "$RUN/fastcgi.pid"
  cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN/body; fastcgi_temp_path $RUN/fastcgi; proxy_temp_path $RUN/proxy;
  uwsgi_temp_path $RUN/uwsgi; scgi_temp_path $RUN/scgi;
  include /etc/nginx/mime.types;
  server {
    listen $SITE_HOST:$SITE_PORT;
    root $ROOT/web;
    index Default.aspx;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
  nginx -c "$RUN/nginx.conf"
  for _ in $(seq 120); do
    [ "$(curl -s -o /dev/null -w "%{http_code}" "http://$SITE_HOST:$SITE_PORT/Default.aspx")" = 502 ] || break; sleep 1
  done
  echo "site: http://$SITE_HOST:$SITE_PORT/Default.aspx"
}

case "${1:-start}" in
  start) start ;;
  stop) stop ;;
  test)
    mariadb -e "drop database if exists $DB" 2>/dev/null || true
    start
    SITE_URL="http://$SITE_HOST:$SITE_PORT/" dotnet test tests/Tests.csproj ;;
esac
