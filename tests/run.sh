#!/usr/bin/env bash
# Builds the game and its tests, then runs the tests with xunit's console runner under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Puzzler.Tests
cd tests/Puzzler.Tests/bin/Debug/net48
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
set +e
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" Puzzler.Tests.dll -noshadow -parallel none | tee xunit.log
rc=${PIPESTATUS[0]}
set -e
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' xunit.log |
    awk '{ printf "%d passed, %d failed, %d skipped\n", $1 - $2 - $3 - $4, $2 + $3, $4 }'
exit "$rc"
