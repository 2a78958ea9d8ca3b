# Shared by start.sh, test.sh and .ci/run: install, build, start and stop the site.
# Source it; REPO is the folder above scripts/.
REPO="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
RUN="$REPO/.run"
SOCK="$RUN/mysqld.sock"
export MONO_IOMAP=all LANG=zh_CN.GBK LC_ALL=zh_CN.GBK
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 DOTNET_CLI_UI_LANGUAGE=en

log() { echo "[site] $*"; }

install_deps() {
  local pkgs="mono-complete mono-fastcgi-server4 nginx-light mariadb-server locales"
  if ! dpkg -s $pkgs >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $pkgs
  fi
  if ! locale -a | grep -qi '^zh_CN\.gbk$'; then
    localedef -i zh_CN -f GBK zh_CN.GBK
  fi
}

# true when something install_deps would add is missing
deps_missing() {
  ! dpkg -s mono-complete mono-fastcgi-server4 nginx-light mariadb-server locales >/dev/null 2>&1 ||
  ! locale -a | grep -qi '^zh_CN\.gbk$'
}

build() {
  dotnet build "$REPO/src/Meeting.csproj" -c Debug
}

# wait_for SECONDS COMMAND...: run COMMAND every second until it succeeds
wait_for() {
  local n=$1; shift
  while ! "$@" >/dev/null 2>&1; do
    n=$((n - 1)); [ "$n" -gt 0 ] || return 1; sleep 1
  done
}

# true when the pid in file $1 is a live process
alive() { [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null; }

start_db() {
  mkdir -p "$RUN"
  if mysql -h127.0.0.1 -P3306 -uroot -e 'select 1' >/dev/null 2>&1 || curl -s -o /dev/null http://127.0.0.1/; then
    log "something already answers on 127.0.0.1:3306 or :80 (a site started earlier?); stop it first"
    return 1
  fi
  local new=0
  if [ ! -d "$RUN/mysql/mysql" ]; then
    new=1
    rm -rf "$RUN/mysql"
    mariadb-install-db --user=root --datadir="$RUN/mysql" \
      --auth-root-authentication-method=normal >"$RUN/install-db.log" 2>&1 ||
      { cat "$RUN/install-db.log"; return 1; }
  fi
  mariadbd --user=root --datadir="$RUN/mysql" --socket="$SOCK" --pid-file="$RUN/mysqld.pid" \
    --bind-address=127.0.0.1 --port=3306 --lower-case-table-names=1 \
    --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
    --log-error="$RUN/mysqld.log" >>"$RUN/mysqld.out" 2>&1 &
  echo $! >"$RUN/mysqld.bgpid"
  wait_for 60 mysql -h127.0.0.1 -P3306 -uroot -e 'select 1' ||
    { log "MariaDB did not answer"; tail -20 "$RUN/mysqld.log"; return 1; }
  if [ "$new" = 1 ]; then
    local f
    for f in "$REPO/db/schema.sql" "$REPO/db/seed.sql"; do
      if [ -f "$f" ]; then
        log "loading ${f#$REPO/}"
        mysql --default-character-set=utf8mb4 -h127.0.0.1 -uroot <"$f" || return 1
      fi
    done
  fi
  log "MariaDB up on 127.0.0.1:3306"
}

start_web() {
  mkdir -p "$RUN" "$REPO"/src/App_Data/{SheetAttach,PDF,Report,Mail,Htm}
  fastcgi-mono-server4 /applications=/:"$REPO/src" /socket=tcp:127.0.0.1:9000 \
    /printlog=True /loglevels=Standard >"$RUN/fastcgi.log" 2>&1 &
  echo $! >"$RUN/fastcgi.pid"
  sed "s|@REPO@|$REPO|g" "$REPO/scripts/nginx.conf.in" >"$RUN/nginx.conf"
  mkdir -p "$RUN/nginx"
  nginx -p "$RUN/nginx" -c "$RUN/nginx.conf" >"$RUN/nginx.out" 2>&1 &
  echo $! >"$RUN/nginx.bgpid"
  # any HTTP status will do; the first request makes Mono compile the site
  wait_for 120 curl -s -o /dev/null --max-time 30 http://127.0.0.1/ ||
    { log "site did not answer"; tail -20 "$RUN/fastcgi.log" "$RUN/nginx-error.log"; return 1; }
  log "site up at http://127.0.0.1/"
}

start_all() { start_db && start_web; }

# stop only what start_* started, by their pid files
stop_all() {
  local f
  for f in nginx.bgpid fastcgi.pid mysqld.bgpid; do
    if alive "$RUN/$f"; then
      kill "$(cat "$RUN/$f")" 2>/dev/null || true
      wait_for 30 bash -c "! kill -0 $(cat "$RUN/$f")" ||
        kill -9 "$(cat "$RUN/$f")" 2>/dev/null || true
    fi
    rm -f "$RUN/$f"
  done
}
