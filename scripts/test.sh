#!/usr/bin/env bash
# Builds everything and runs the tests under Mono and Xvfb; prints "N passed, N failed".
source "$(dirname "$0")/setup.sh"
RUNNER=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
TESTS=$ROOT/tests/WinTerminal.Tests/bin/Release/net48
# the program keeps its files under $HOME/WinTerminal: give the tests a fresh one
export HOME=$(mktemp -d)
cd "$TESTS"
set +e
xvfb-run -a -s "-screen 0 1280x900x24" mono "$RUNNER" WinTerminal.Tests.dll -noshadow -xml "$ROOT/results.xml"
rc=$?
set -e
grep -o '<assembly [^>]*>' "$ROOT/results.xml" | sed -E 's/.* passed="([0-9]+)" failed="([0-9]+)".*/\1 passed, \2 failed/'
exit $rc
