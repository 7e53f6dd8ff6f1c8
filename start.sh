#!/usr/bin/env bash
# 在本机编译并启动程序：MariaDB（Oracle 的替身，db/mariadb.sh）、Redis、
# fastcgi-mono-server4（应用 / = src/，/stubs = stubs/）以及 127.0.0.1:8080 上的 nginx。
#   bash start.sh           编译，启动全部，等待 EpsWebService.asmx 可用，打印各网址
#   bash start.sh stop      按进程号停止 start.sh 启动的进程
# 写出的一切都在 .run/（已忽略）；/tmp/eps-run 链接到它（Web.config 的 LogPath 和邮件目录）。
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
run=$root/.run
port=8080

alive() { [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null; }

stop_pid() {
    if alive "$1"; then
        local pid; pid=$(cat "$1")
        kill "$pid"
        for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    fi
    rm -f "$1"
}

folders() {
    mkdir -p "$run/log" "$run/mail" "$run/nginx"
    if [ -e /tmp/eps-run ] && [ ! -L /tmp/eps-run ]; then
        echo "start.sh: /tmp/eps-run exists and is not a link; remove it" >&2; exit 1
    fi
    ln -sfn "$run" /tmp/eps-run
}

services() {
    folders
    bash db/mariadb.sh start
    alive "$run/redis.pid" || redis-server --bind 127.0.0.1 --port 6379 --daemonize yes --dir "$run" \
        --pidfile "$run/redis.pid" --logfile "$run/redis.log"
    for _ in $(seq 50); do redis-cli -h 127.0.0.1 -p 6379 ping >/dev/null 2>&1 && break; sleep 0.2; done
    sysconfig
}

# 替身所需的 BASE_SYSCONFIG 行（ShopInterfaceUrl、QCTBindMeetingUrl 等）：db/sysconfig.sql，
# 载入两次结果相同。
sysconfig() {
    if [ -f db/sysconfig.sql ]; then
        mariadb -h 127.0.0.1 -P 3306 -u eps -peps eps < db/sysconfig.sql
    fi
}

nginx_conf() {
    local rewrites f
    rewrites=$(cd src && find . -name '*.as[hmp]x' | sort | while read -r f; do
        f=${f#./}; b=${f##*/}; echo "        rewrite \"^/${b//./\\.}(/.*)?\$\" /$f\$1 last;"; done)
    cat <<EOF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 256; }
http {
    access_log $run/nginx-access.log;
    client_body_temp_path $run/nginx/body;
    fastcgi_temp_path $run/nginx/fastcgi;
    proxy_temp_path $run/nginx/proxy;
    uwsgi_temp_path $run/nginx/uwsgi;
    scgi_temp_path $run/nginx/scgi;
    client_max_body_size 100m;
    fastcgi_read_timeout 600s;
    fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    fastcgi_param SCRIPT_NAME \$fastcgi_script_name;
    fastcgi_param PATH_INFO \$fastcgi_path_info;
    fastcgi_param QUERY_STRING \$query_string;
    fastcgi_param REQUEST_METHOD \$request_method;
    fastcgi_param CONTENT_TYPE \$content_type;
    fastcgi_param CONTENT_LENGTH \$content_length;
    fastcgi_param REQUEST_URI \$request_uri;
    fastcgi_param DOCUMENT_URI \$document_uri;
    fastcgi_param DOCUMENT_ROOT \$document_root;
    fastcgi_param SERVER_PROTOCOL \$server_protocol;
    fastcgi_param GATEWAY_INTERFACE CGI/1.1;
    fastcgi_param REMOTE_ADDR \$remote_addr;
    fastcgi_param REMOTE_PORT \$remote_port;
    fastcgi_param SERVER_ADDR \$server_addr;
    fastcgi_param SERVER_PORT \$server_port;
    fastcgi_param SERVER_NAME \$server_name;
    server {
        listen 127.0.0.1:$port;
        server_name 127.0.0.1;
        # src/ 中各标记文件在根下的短名（如 /EpsWebService.asmx）。
$rewrites
        location /stubs {
            root $root;
            fastcgi_split_path_info "^(.+?\.(?:asmx|aspx|ashx|axd))(/.*)\$";
            fastcgi_pass 127.0.0.1:9000;
        }
        location / {
            root $root/src;
            fastcgi_split_path_info "^(.+?\.(?:asmx|aspx|ashx|axd))(/.*)\$";
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
EOF
}

start() {
    dotnet build src/Eps.WebService.csproj -nologo -v q || { echo "start.sh: the build failed (see above)" >&2; exit 1; }
    services
    if ! alive "$run/fastcgi.pid"; then
        LANG=zh_CN.UTF-8 nohup fastcgi-mono-server4 --applications="/:$root/src,/stubs:$root/stubs" \
            --socket=tcp:127.0.0.1:9000 --logfile="$run/fastcgi.log" --loglevels=Standard >"$run/fastcgi.out" 2>&1 &
        echo $! >"$run/fastcgi.pid"
    fi
    nginx_conf >"$run/nginx.conf"
    if alive "$run/nginx.pid"; then
        nginx -p "$run/nginx" -e "$run/nginx-error.log" -c "$run/nginx.conf" -s reload
    else
        nginx -p "$run/nginx" -e "$run/nginx-error.log" -c "$run/nginx.conf"
    fi
    local url=http://127.0.0.1:$port
    echo "start.sh: waiting for $url/EpsWebService.asmx (the first request compiles the site) ..."
    local code
    for _ in $(seq 180); do
        code=$(curl -s -o /dev/null -w '%{http_code}' "$url/EpsWebService.asmx")
        case $code in 000|502|503|504) alive "$run/fastcgi.pid" && sleep 1 && continue ;; esac
        break
    done
    if [ "$code" != 200 ]; then
        echo "start.sh: $url/EpsWebService.asmx answers $code; see .run/fastcgi.out, .run/fastcgi.log:" >&2
        tail -n 20 "$run/fastcgi.out" "$run/fastcgi.log" >&2 2>/dev/null || true
        exit 1
    fi
    echo "Running (stop: bash start.sh stop):"
    (cd src && find . -name '*.as[hmp]x' | sort | sed "s|^\./\(.*/\)\{0,1\}|  $url/|")
    echo "  $url/stubs/  (stand-ins of the outside systems)"
    echo "  MariaDB 127.0.0.1:3306 (eps/eps: eps, epsstat, azt), Redis 127.0.0.1:6379; logs and mails in .run/"
}

stop() {
    stop_pid "$run/nginx.pid"
    stop_pid "$run/fastcgi.pid"
    stop_pid "$run/redis.pid"
    bash db/mariadb.sh stop
}

case "${1:-start}" in
    start) start ;;
    stop) stop ;;
    *) echo "usage: bash start.sh [start|stop]" >&2; exit 2 ;;
esac
