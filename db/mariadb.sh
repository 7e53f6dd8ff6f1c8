#!/usr/bin/env bash
# 替身：Oracle 数据库（EPS、统计、AZT 签章），即 Debian 的 MariaDB，以 Oracle 模式运行于 127.0.0.1:3306，
# 数据目录 .run/mariadb。首次启动时创建用户 eps/eps 和 eps、epsstat、azt 三个库，每个库都载入
# db/schema.sql 和 stubs/Data/mariadb-compat.sql。用法：db/mariadb.sh start|stop
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
run="$root/.run"; data="$run/mariadb"; sock="$run/mariadb.sock"; pidf="$run/mariadb.pid"
server=$(command -v mariadbd || command -v mysqld || ls /usr/sbin/mariadbd /usr/sbin/mysqld 2>/dev/null | head -1)
running() { [ -f "$pidf" ] && kill -0 "$(cat "$pidf")" 2>/dev/null; }
sql() { mariadb --no-defaults -S "$sock" -u root "$@"; }

case "${1:-}" in
start)
  if running; then echo "mariadb: already running (pid $(cat "$pidf"))"; exit 0; fi
  mkdir -p "$run"
  if [ ! -d "$data/mysql" ]; then
    mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$data" --auth-root-authentication-method=normal \
      --skip-test-db --lower-case-table-names=1 >"$run/mariadb-install.log" 2>&1
  fi
  setsid "$server" --no-defaults --user="$(id -un)" --datadir="$data" --socket="$sock" --pid-file="$pidf" \
    --bind-address=127.0.0.1 --port=3306 --skip-name-resolve --log-error="$run/mariadb.log" \
    --sql-mode=ORACLE,NO_BACKSLASH_ESCAPES --transaction-isolation=READ-COMMITTED --lower-case-table-names=1 \
    --explicit-defaults-for-timestamp=1 \
    --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci >/dev/null 2>&1 &
  for _ in $(seq 60); do sql -e 'select 1' >/dev/null 2>&1 && break; sleep 0.5; done
  sql -e 'select 1' >/dev/null || { echo "mariadb: did not start, see $run/mariadb.log" >&2; exit 1; }
  if [ ! -f "$data/eps-loaded" ]; then
    sql -e "CREATE USER IF NOT EXISTS 'eps'@'127.0.0.1' IDENTIFIED BY 'eps';
      CREATE USER IF NOT EXISTS 'eps'@'localhost' IDENTIFIED BY 'eps';"
    for db in eps epsstat azt; do
      sql -e "DROP DATABASE IF EXISTS $db; CREATE DATABASE $db; GRANT ALL ON $db.* TO 'eps'@'127.0.0.1'; GRANT ALL ON $db.* TO 'eps'@'localhost';"
      sql "$db" <"$root/db/schema.sql"
      sql "$db" <"$root/stubs/Data/mariadb-compat.sql"
    done
    sql -e "GRANT EXECUTE ON wmsys.* TO 'eps'@'127.0.0.1'; GRANT EXECUTE ON wmsys.* TO 'eps'@'localhost';"
    touch "$data/eps-loaded"
  fi
  echo "mariadb: running on 127.0.0.1:3306 (pid $(cat "$pidf"))"
  ;;
stop)
  if running; then
    pid=$(cat "$pidf"); kill "$pid"
    for _ in $(seq 60); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
    echo "mariadb: stopped"
  else
    echo "mariadb: not running"
  fi
  ;;
*)
  echo "usage: $0 start|stop" >&2; exit 2
  ;;
esac
