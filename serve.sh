#!/usr/bin/env bash
# Serves a built site folder on 127.0.0.1: serve.sh [site folder] [port]. Creates its SQLite database
# from App_Data/schema.sql when missing, starts fastcgi-mono-server4 and runs nginx in front of it.
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "${1:-$here/src}" && pwd)
port=${2:-8080}
fcgi_port=$((port + 1000))
run=$(mktemp -d)
[ -f "$root/App_Data/lottery.db" ] || sqlite3 "$root/App_Data/lottery.db" < "$root/App_Data/schema.sql"
sed -e "s|@PORT@|$port|; s|@FCGI_PORT@|$fcgi_port|; s|@ROOT@|$root|; s|@RUN@|$run|g" "$here/nginx.conf" > "$run/nginx.conf"
export MONO_IOMAP=all
fastcgi-mono-server4 --applications=/:"$root" --socket=tcp:127.0.0.1:$fcgi_port --logfile="$run/fastcgi.log" --loglevels=Error &
trap 'kill $! 2>/dev/null; rm -rf "$run"' EXIT
echo "Serving http://127.0.0.1:$port/Login.aspx"
nginx -c "$run/nginx.conf"
