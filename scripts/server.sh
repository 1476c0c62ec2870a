#!/usr/bin/env bash
# Starts or stops the web API on this machine: memcached, fastcgi-mono-server4 with the web root,
# nginx and the exchange and media stand-ins, all on 127.0.0.1 (ports PORT to PORT+4).   server.sh start [PORT] | stop
set -euo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
WEB="${WEBROOT:-$ROOT/out/web}"
RUN="${RUNDIR:-$ROOT/out/run}"
DB="$ROOT/ZALVATIA.CSDLGIA.Services.WebAPI/Database"
PORT="${2:-${PORT:-8080}}"
FCGI=$((PORT + 1)); MEMC=$((PORT + 2)); EXCH=$((PORT + 3)); MEDIA=$((PORT + 4))
export MONO_IOMAP=all

stop() {
  for p in nginx fastcgi memcached exchange media; do
    if [ -f "$RUN/$p.pid" ]; then
      pid="$(cat "$RUN/$p.pid")"; kill "$pid" 2>/dev/null || true
      for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
    fi
    rm -f "$RUN/$p.pid"
  done
}

start() {
  stop
  [ -f "$WEB/bin/ZALVATIA.CSDLGIA.Services.WebAPI.dll" ] || dotnet build "$ROOT/CSDLGIA.slnx" -nologo -v q >&2
  mkdir -p "$RUN/tmp" "$RUN/mail" "$WEB/App_Data"
  rm -f "$WEB/App_Data/csdlgia.db"
  cat "$DB/schema.sql" "$DB/seed.sql" | sqlite3 "$WEB/App_Data/csdlgia.db"
  sed -i -e "s#key=\"MemcachedServer\" value=\"[^\"]*\"#key=\"MemcachedServer\" value=\"127.0.0.1:$MEMC\"#" \
    -e "s#pickupDirectoryLocation=\"[^\"]*\"#pickupDirectoryLocation=\"$RUN/mail\"#" \
    -e "s#key=\"urlDomainCSDLGIAQG\" value=\"[^\"]*\"#key=\"urlDomainCSDLGIAQG\" value=\"http://127.0.0.1:$EXCH/\"#" \
    -e "s#key=\"MediaServerHost\" value=\"[^\"]*\"#key=\"MediaServerHost\" value=\"http://127.0.0.1:$MEDIA\"#" "$WEB/Web.config"
  EXCH_PASSWORD="$(sed -n 's#.*key="PasswordDomainCSDLGIAQG" value="\([^"]*\)".*#\1#p' "$WEB/Web.config")"
  nohup python3 "$ROOT/stubs/exchange_server.py" "$EXCH" "$EXCH_PASSWORD" "$RUN/exchange-received.jsonl" > "$RUN/exchange.out" 2>&1 &
  echo $! > "$RUN/exchange.pid"
  nohup python3 "$ROOT/stubs/media_server.py" "$MEDIA" "$WEB/App_Data/Uploads" > "$RUN/media.out" 2>&1 &
  echo $! > "$RUN/media.pid"
  memcached -u root -d -l 127.0.0.1 -p "$MEMC" -U 0 -P "$RUN/memcached.pid"
  cd "$RUN"
  nohup fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:$FCGI \
    /loglevels=Standard /logfile="$RUN/fastcgi.log" > "$RUN/fastcgi.out" 2>&1 &
  echo $! > "$RUN/fastcgi.pid"
  cat > "$RUN/nginx.conf" <<NGINX
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/tmp/body; fastcgi_temp_path $RUN/tmp/fastcgi;
  proxy_temp_path $RUN/tmp/proxy; uwsgi_temp_path $RUN/tmp/uwsgi; scgi_temp_path $RUN/tmp/scgi;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:$PORT;
    root $WEB;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_read_timeout 300;
      fastcgi_pass 127.0.0.1:$FCGI;
    }
  }
}
NGINX
  nginx -c "$RUN/nginx.conf"
  echo "http://127.0.0.1:$PORT/"
}

case "${1:-start}" in start) start ;; stop) stop ;; *) echo "usage: $0 start [PORT] | stop" >&2; exit 2 ;; esac
