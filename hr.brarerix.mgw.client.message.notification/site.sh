#!/usr/bin/env bash
# Starts or stops the notification web application: fastcgi-mono-server4 behind nginx, both on
# 127.0.0.1. Usage: site.sh start [PORT [FASTCGI_PORT]] | site.sh stop
# Pids, nginx.conf and the hosts' logs go to $RUN (default /tmp/notification-site). The plug-in's
# message boxes need an X display: set DISPLAY (e.g. to an Xvfb) before start.
set -e
cd "$(dirname "$0")"
SITE=$PWD
RUN=${RUN:-/tmp/notification-site}
case "$1" in
start)
  PORT=${2:-8320}
  FASTCGI_PORT=${3:-8321}
  mkdir -p "$RUN"
  sed -e "s|@PORT@|$PORT|g; s|@FASTCGI_PORT@|$FASTCGI_PORT|g; s|@SITE@|$SITE|g; s|@RUN@|$RUN|g" \
    nginx.conf.template > "$RUN/nginx.conf"
  nohup fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" \
    > "$RUN/fastcgi.log" 2>&1 &
  echo $! > "$RUN/fastcgi.pid"
  nginx -c "$RUN/nginx.conf" -e "$RUN/nginx-error.log"
  echo "notification web application on http://127.0.0.1:$PORT/ (host logs in $RUN)";;
stop)
  kill "$(cat "$RUN/nginx.pid")" "$(cat "$RUN/fastcgi.pid")"
  rm -f "$RUN/fastcgi.pid";;
*)
  echo "usage: $0 start [PORT [FASTCGI_PORT]] | stop" >&2; exit 2;;
esac
