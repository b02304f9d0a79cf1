#!/usr/bin/env bash
# Starts the point-of-sale client NPOS.exe under Mono (through xvfb-run where there is no
# display), after what it needs (scripts/standins.sh): the SQL Server stand-in with PostgreSQL,
# and the licence service (part 137, which hosts the licence server's stand-in).
set -euo pipefail
cd "$(dirname "$0")/.."
root=$(pwd)
exe=bin/NPOS/NPOS.exe
if [ ! -f "$exe" ]; then
  echo "NPOS.exe is not built: bash scripts/test.sh (or dotnet build NPOS.sln) first." >&2
  exit 1
fi
bash scripts/standins.sh start

# The program checks the installed .NET Framework release in the registry; Mono keeps its
# registry in files: this machine gets the value of .NET Framework 4.8 once.
key="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/microsoft/net framework setup/ndp/v4/full"
if [ ! -f "$key/values.xml" ] && mkdir -p "$key" 2>/dev/null; then
  printf '<values>\n<value name="Release"\ntype="int">528040</value>\n</values>\n' >"$key/values.xml"
fi

cd bin/NPOS
if [ -n "${DISPLAY:-}" ]; then exec mono NPOS.exe; else exec xvfb-run -a -s "-screen 0 1280x1024x24" mono NPOS.exe; fi
