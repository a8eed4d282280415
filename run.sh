#!/usr/bin/env bash
# QuabeTo CRM: ./run.sh start  (install what is missing, build, start the site and print its URL)
#              ./run.sh test   (the same, run the tests, stop what it started)
#              ./run.sh stop
set -eu
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
PORT=${QUABETO_PORT:-8080}
FCGI_PORT=${QUABETO_FCGI_PORT:-9000}
SQL_PORT=1433  # the port Web.config names
URL=http://127.0.0.1:$PORT/
DB=quabeto
APT_PACKAGES="mono-runtime mono-fastcgi-server4 nginx libmono-system-web4.0-cil libmono-system-web-extensions4.0-cil
  libmono-system-data4.0-cil libmono-system-drawing4.0-cil libmono-system-security4.0-cil libmono-system-xml-linq4.0-cil
  libmono-system-io-compression4.0-cil libmono-system-configuration4.0-cil libmono-system-design4.0-cil libgdiplus libmono-i18n-west4.0-cil curl postgresql"

install() {
  if ! dpkg -s $APT_PACKAGES >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q $APT_PACKAGES >/dev/null
  fi
}

build() {
  mkdir -p "$RUN"
  dotnet build src/QuabeTo/QuabeTo.csproj -nologo -v q
  dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q -o "$RUN/sqlserver"
}

psql_admin() {
  runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qAt "$@"
}

# PostgreSQL (Debian's cluster), the database (fresh with "fresh"), then the SQL Server stand-in in front of it.
start_db() {
  version=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
  pg_lsclusters -h | grep -q "^$version main" || pg_createcluster "$version" main >/dev/null
  if ! pg_lsclusters -h | grep -q "^$version main [0-9]* online"; then
    pg_ctlcluster "$version" main start
    echo "$version" >"$RUN/postgres.started"
  fi
  for _ in $(seq 30); do psql_admin -c "select 1" >/dev/null 2>&1 && break; sleep 1; done
  [ -n "$(psql_admin -c "select 1 from pg_roles where rolname='quabeto'")" ] ||
    psql_admin -c "create role quabeto login password 'quabeto'"
  if [ "${1:-}" = fresh ]; then psql_admin -c "drop database if exists $DB"; fi
  if [ -z "$(psql_admin -c "select 1 from pg_database where datname='$DB'")" ]; then
    psql_admin -c "create database $DB owner quabeto"
    PGPASSWORD=quabeto psql -h 127.0.0.1 -U quabeto -d $DB -v ON_ERROR_STOP=1 -q -f db/schema.sql
  fi
  SQLSERVER_PORT=$SQL_PORT SQLSERVER_POSTGRES="Host=127.0.0.1;Database=$DB;Username=quabeto;Password=quabeto" \
    dotnet "$RUN/sqlserver/SqlServer.dll" >"$RUN/sqlserver.log" 2>&1 &
  echo $! >"$RUN/sqlserver.pid"
  for _ in $(seq 30); do (echo >/dev/tcp/127.0.0.1/$SQL_PORT) 2>/dev/null && return 0; sleep 1; done
  echo "the SQL Server stand-in did not start" >&2
  return 1
}

start_site() {
  fastcgi-mono-server4 /applications=/:"$ROOT/src/QuabeTo" /socket=tcp:127.0.0.1:$FCGI_PORT >"$RUN/fastcgi.log" 2>&1 &
  echo $! >"$RUN/fastcgi.pid"
  cat >"$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/nginx-body;
  fastcgi_temp_path $RUN/nginx-fastcgi;
  proxy_temp_path $RUN/nginx-proxy;
  uwsgi_temp_path $RUN/nginx-uwsgi;
  scgi_temp_path $RUN/nginx-scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $ROOT/src/QuabeTo;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
  nginx -c "$RUN/nginx.conf"
  for _ in $(seq 120); do
    curl -s -o /dev/null -f "${URL}Login.aspx" && return 0
    sleep 1
  done
  echo "the site did not answer at $URL" >&2
  return 1
}

stop() {
  [ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null || true
  [ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
  [ -f "$RUN/sqlserver.pid" ] && kill "$(cat "$RUN/sqlserver.pid")" 2>/dev/null || true
  [ -f "$RUN/postgres.started" ] && pg_ctlcluster "$(cat "$RUN/postgres.started")" main stop || true
  rm -f "$RUN"/*.pid "$RUN/postgres.started"
}

case "${1:-}" in
  start)
    install; stop; build; start_db; start_site
    echo "QuabeTo CRM is at ${URL}Login.aspx" ;;
  test)
    install; stop; build; start_db fresh; start_site
    trap stop EXIT
    QUABETO_URL=$URL QUABETO_DB="Host=127.0.0.1;Database=$DB;Username=quabeto;Password=quabeto" dotnet test tests/QuabeTo.Tests -nologo ||
      { echo "the site's log:"; tail -n 40 "$RUN/fastcgi.log"; exit 1; } ;;
  stop)
    stop ;;
  *)
    echo "usage: $0 start|test|stop" >&2; exit 2 ;;
esac
