#!/usr/bin/env bash
# Regenerates the web app's Database/schema.sql from the code-first model (after entity changes).
set -euo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
OUT="${ArtifactsRoot:-/tmp/csdlgia-schemagen}"
ArtifactsRoot="$OUT" dotnet build "$ROOT/scripts/schemagen/schemagen.csproj" -nologo -v q >&2
BIN="$OUT/bin/schemagen/Debug/net48"
cp ~/.nuget/packages/system.data.sqlite.core/1.0.111/runtimes/linux-x64/native/netstandard2.0/SQLite.Interop.dll "$BIN/"
{ printf -- '-- Tables of the code-first model of CSDLGIA2Entities (CodeFirstModel), for SQLite, written by\n-- scripts/schema.sh. The start script builds a fresh database from this file and seed.sql.\n'
  mono "$BIN/schemagen.exe"; } > "$ROOT/ZALVATIA.CSDLGIA.Services.WebAPI/Database/schema.sql"
