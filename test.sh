#!/usr/bin/env bash
# Builds the solution and runs every test under Mono with the xunit console runner.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build TelnoVik.sln -c Release -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
mono "$runner" tests/TelnoVik.Tests/bin/Release/net48/TelnoVik.Tests.dll -noappdomain | tee /tmp/telnovik-tests.log
# The plain closing line: "N passed, N failed".
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/telnovik-tests.log |
  awk '{ printf "%d passed, %d failed, %d skipped\n", $1 - $2 - $3 - $4, $2 + $3, $4 }'
