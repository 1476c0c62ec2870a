#!/usr/bin/env bash
# Builds every part and runs all tests.
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build CSDLGIA.slnx -nologo -v q
dotnet test tests/CSDLGIA.Tests.csproj -nologo --no-build
