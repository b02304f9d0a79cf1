#!/usr/bin/env bash
# Starts (or stops) what the program needs from stubs/ on this machine: PostgreSQL and the
# SQL Server stand-in. Nothing is started before they are in the build.
set -euo pipefail
cd "$(dirname "$0")/.."
case "${1:-start}" in
  start) : ;;
  stop) : ;;
esac
