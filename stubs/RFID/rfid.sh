#!/usr/bin/env bash
# Builds and starts (or stops) the RFID reader stand-in (stubs/RFID).
#   stubs/RFID/rfid.sh start [PORT]   builds into bin/RFIDStandIn, starts the reader on PORT
#                                     (NPOS_RFID_PORT, /tmp/npos-standins/ttyRFID) and prints the
#                                     LD_PRELOAD the program is started with
#   stubs/RFID/rfid.sh stop
# A card is read once its ID (hex) is written to PORT.card, e.g. echo 0A1B2C3D > PORT.card.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
out=$here/../../bin/RFIDStandIn
port=${2:-${NPOS_RFID_PORT:-/tmp/npos-standins/ttyRFID}}
pidfile=$port.pid

case "${1:-}" in
  start)
    mkdir -p "$out" "$(dirname "$port")"
    gcc -O2 -Wall -o "$out/rfid-reader" "$here/rfid-reader.c"
    gcc -O2 -Wall -shared -fPIC -o "$out/libmodemlines.so" "$here/modemlines.c" -ldl
    if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then
      kill "$(cat "$pidfile")"; sleep 0.2
    fi
    "$out/rfid-reader" "$port" >"$port.log" 2>&1 &
    echo $! >"$pidfile"
    for _ in $(seq 50); do [ -L "$port" ] && break; sleep 0.1; done
    cat "$port.log"
    echo "start the program with LD_PRELOAD=$(cd "$out" && pwd)/libmodemlines.so; RFIDPort: $port"
    ;;
  stop)
    if [ -f "$pidfile" ]; then kill "$(cat "$pidfile")" 2>/dev/null || true; rm -f "$pidfile"; fi
    ;;
  *)
    echo "usage: $0 start|stop [PORT]" >&2; exit 2
    ;;
esac
