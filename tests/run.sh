#!/usr/bin/env bash
# Builds the program and its tests, runs the tests under Xvfb and ends with "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj -nologo -v quiet || exit 1
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
home=$(mktemp -d)   # a new, empty home for each run: nothing left in ~/.mono (the file dialog's last folder) changes the tests
HOME="$home" xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/Debug/net48/Tests.dll -parallel none -noshadow | tee /tmp/zalraren-tests.log
status=${PIPESTATUS[0]}
rm -rf "$home"
summary=$(grep -E "Total: [0-9]+" /tmp/zalraren-tests.log | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<< "$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<< "$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<< "$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<< "$summary")
echo "$((${total:-0} - ${failed:-0} - ${skipped:-0})) passed, $((${failed:-0} + ${errors:-0})) failed"
[ -n "$summary" ] && exit "$status" || exit 1
