#!/usr/bin/env bash
# Builds every project of QUAREFEN.sln, then runs the tests under Mono and closes with
# "N passed, M failed".
set -eu
cd "$(dirname "$0")"
dotnet build QUAREFEN.sln -nologo -v q
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
result=tests/QUAREFEN.Tests/bin/TestResults.xml
rm -f "$result"
mono "$runner" tests/QUAREFEN.Tests/bin/Debug/net48/QUAREFEN.Tests.dll -noshadow -xml "$result" || true
[ -f "$result" ] || { echo "0 passed, 1 failed"; exit 1; }
count() { grep -o "<assembly [^>]*" "$result" | grep -o " $1=\"[0-9]*\"" | grep -o "[0-9]*" | head -n 1; }
passed=$(count passed); failed=$(count failed)
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$passed" -gt 0 ]
