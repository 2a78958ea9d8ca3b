#!/usr/bin/env bash
# Build and start the site (MariaDB, fastcgi-mono-server4, nginx) at http://127.0.0.1/;
# keeps running until Ctrl-C or SIGTERM, then stops what it started.
set -euo pipefail
source "$(dirname "${BASH_SOURCE[0]}")/common.sh"
cd "$REPO"
if deps_missing; then install_deps; fi
build
trap stop_all EXIT
trap 'exit 0' INT TERM
start_all
log "running at http://127.0.0.1/ (Ctrl-C to stop; logs in $RUN)"
while :; do sleep 1; done
