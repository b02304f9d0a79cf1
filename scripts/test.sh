#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono; prints "N passed, N failed" at the end.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build NPOS.sln -m -nologo -clp:ErrorsOnly
# The stand-ins are stopped at the end only if this run started them.
if ! (exec 3<>/dev/tcp/127.0.0.1/${NPOS_TDS_PORT:-14330}) 2>/dev/null; then
  trap 'bash scripts/standins.sh stop' EXIT
fi
bash scripts/standins.sh start
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
set +e
# The views under test are WinForms controls: they need a display (Xvfb where there is none).
if [ -n "${DISPLAY:-}" ]; then run=(timeout -k 10 2700 mono); else run=(timeout -k 10 2700 xvfb-run -a mono); fi
# Mono's libgdiplus now and then aborts the whole runner in native code (seen: "corrupted size vs.
# prev_size" in cairo, a double free in GdipDeleteFont) and Mono's crash reporter may then hang: the
# runner is ended once its report begins. Such a run has no summary and is run once more.
run_tests() {
  : >/tmp/npos-tests.log
  "${run[@]}" "$runner" bin/NPOS.Tests/NPOS.Tests.dll -parallel none >/tmp/npos-tests.log 2>&1 &
  local pid=$!
  tail -n +1 -f --pid=$pid /tmp/npos-tests.log &
  while kill -0 $pid 2>/dev/null; do
    if grep -q "Native Crash Reporting" /tmp/npos-tests.log; then
      sleep 5
      pkill -KILL -f "^mono .*xunit.console.exe bin/NPOS.Tests/NPOS.Tests.dll -parallel none$"
    fi
    sleep 2
  done
  wait $pid
  rc=$?
  wait
}
run_tests
if ! grep -q "Total:" /tmp/npos-tests.log; then
  echo "The test runner ended without its summary (exit $rc); running the tests once more."
  # A service that the ended run had started (the scheduler, after the backup case) is started again.
  bash scripts/standins.sh start
  run_tests
fi
set -e
count() { grep -oE "$1: [0-9]+" /tmp/npos-tests.log | awk '{s+=$2} END {print s+0}' || true; }
total=$(count Total); failed=$(count Failed); errors=$(count Errors); skipped=$(count Skipped)
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit $rc
