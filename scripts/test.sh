#!/usr/bin/env bash
# Install what is missing, build, start the site, run the tests, stop what was started.
set -euo pipefail
source "$(dirname "${BASH_SOURCE[0]}")/common.sh"
cd "$REPO"
install_deps
build
trap stop_all EXIT
trap 'exit 130' INT TERM
start_all
rc=0
dotnet test "$REPO/tests/Meeting.Tests.csproj" 2>&1 | tee "$RUN/test.log" || rc=$?
# the plain closing line, from dotnet's summary
sed -nE 's/.*Failed: +([0-9]+), Passed: +([0-9]+), Skipped: +([0-9]+).*/\2 passed, \1 failed, \3 skipped/p' "$RUN/test.log"
exit $rc
