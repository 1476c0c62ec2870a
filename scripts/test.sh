#!/usr/bin/env bash
# Builds every part and runs all tests.
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build CSDLGIA.slnx -nologo -v q
log="$(mktemp)"
status=0
dotnet test tests/CSDLGIA.Tests.csproj -nologo --no-build | tee "$log" || status=$?
sed -nE 's/.*(Passed|Failed)! +- Failed: +([0-9]+), Passed: +([0-9]+).*/tests: \3 passed, \2 failed/p' "$log" | tail -1
rm -f "$log"
exit "$status"
