#!/usr/bin/env bash
# Starts the point-of-sale client NPOS.exe under Mono (through xvfb-run where there is no
# display), after the stand-ins it needs.
set -euo pipefail
cd "$(dirname "$0")/.."
exe=bin/NPOS/NPOS.exe
if [ ! -f "$exe" ]; then
  echo "NPOS.exe is not built: part 017_NPOSMain is still out of the build (see README.md)." >&2
  exit 1
fi
bash scripts/standins.sh start
cd bin/NPOS
if [ -n "${DISPLAY:-}" ]; then exec mono NPOS.exe; else exec xvfb-run -a mono NPOS.exe; fi
