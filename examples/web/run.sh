#!/bin/sh
# Serves the example site on http://127.0.0.1:${PORT:-8080}/ with Debian's fastcgi-mono-server4
# behind nginx. Builds C1.Web.iPhone.3.dll and puts it in bin/ first.
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
RUN=${RUN_DIR:-/tmp/c1web-example}
export MONO_IOMAP=all
dotnet build "$HERE/../../001_C1WebiPhone/C1.Web.iPhone.csproj" -o "$RUN/build" >/dev/null
mkdir -p "$HERE/bin" "$RUN/logs"
cp "$RUN/build/C1.Web.iPhone.3.dll" "$HERE/bin/"
cat > "$RUN/nginx.conf" <<CONF
daemon off;
worker_processes 1;
error_log $RUN/logs/error.log;
pid $RUN/nginx.pid;
events { worker_connections 64; }
http {
    access_log $RUN/logs/access.log;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    proxy_temp_path $RUN/proxy;
    uwsgi_temp_path $RUN/uwsgi;
    scgi_temp_path $RUN/scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $HERE;
        index Default.aspx;
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_index Default.aspx;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$HERE"/ /socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN/logs/fastcgi.log" 2>&1 &
FCGI=$!
trap 'kill $FCGI 2>/dev/null' EXIT INT TERM
nginx -p "$RUN" -c "$RUN/nginx.conf"
