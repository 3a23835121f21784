#!/usr/bin/env bash
# Builds the add-in, the stand-ins, the example and the tests, then runs every test under Mono
# (screens under Xvfb). Needs a running PostgreSQL reachable through PGHOST/PGPORT/PGUSER/PGPASSWORD.
# The last line is the runner's own count: "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
dotnet build tests/EasyPay.Tests.csproj -nologo -v q || exit 1

export MONO_IOMAP=all
export PGHOST="${PGHOST:-localhost}" PGPORT="${PGPORT:-5432}" PGUSER="${PGUSER:-postgres}" PGPASSWORD="${PGPASSWORD:-postgres}"
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
log="$(mktemp)"
xvfb-run -a mono "$runner" tests/bin/EasyPay.Tests.dll -noappdomain -parallel none "$@" 2>&1 | tee "$log"

summary="$(grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$log" | tail -1)"
rm -f "$log"
if [ -z "$summary" ]; then
    echo "0 passed, 1 failed"
    exit 1
fi
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
[ "$failed" -eq 0 ] && [ "$errors" -eq 0 ]
