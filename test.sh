#!/usr/bin/env bash
# Builds the plug-in, the stand-ins, the example host and the tests, then runs the tests under
# Mono and Xvfb (they create the window's controls). Fails on any failure.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build example/Example.csproj
dotnet build tests/Aquaplaning.Tests.csproj
console="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
log=$(mktemp)
status=0
MONO_IOMAP=all xvfb-run -a mono "$console" tests/bin/Debug/net48/Aquaplaning.Tests.dll -noshadow -parallel none \
    | tee "$log" || status=$?
# The closing line in the plain form: N passed, N failed.
grep -Eo 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$log" | tail -1 \
    | awk -F'[:,] *' '{ print "tests: " $2 - $4 - $6 - $8 " passed, " $4 + $6 " failed" }'
rm -f "$log"
exit $status
