#!/usr/bin/env bash
# Starts (or stops) what the program needs from stubs/ on this machine: PostgreSQL and the
# SQL Server stand-in (stubs/SqlServer, built beforehand to bin/SqlServerStandIn), the licence
# service and the scheduler service; it puts the printer's stand-in (stubs/Printer/lp) on the PATH.
#   scripts/standins.sh start   creates the cluster and the database once, starts both, waits
#   scripts/standins.sh stop    stops both
# Settings: NPOS_PG_PORT (54329), NPOS_PGDATA (/tmp/npos-pgdata), NPOS_TDS_PORT (14330),
# NPOS_DB (npos), NPOS_RUNDIR (/tmp/npos-standins).
set -euo pipefail
cd "$(dirname "$0")/.."
root=$(pwd)
pgbin=${PGBIN:-/usr/lib/postgresql/15/bin}
pgport=${NPOS_PG_PORT:-54329}
pgdata=${NPOS_PGDATA:-/tmp/npos-pgdata}
tdsport=${NPOS_TDS_PORT:-14330}
db=${NPOS_DB:-npos}
rundir=${NPOS_RUNDIR:-/tmp/npos-standins}
standin=$root/bin/SqlServerStandIn/SqlServerStandIn.dll
export NPOS_PG_PORT=$pgport NPOS_DB=$db

# PostgreSQL does not run as root: as root, the cluster belongs to the user postgres.
as_pg() {
  if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi
}

port_open() {
  (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null
}

start_pg() {
  if [ ! -f "$pgdata/PG_VERSION" ]; then
    mkdir -p "$pgdata"
    if [ "$(id -u)" = 0 ]; then chown postgres "$pgdata"; fi
    chmod 700 "$pgdata"
    as_pg "$pgbin/initdb" -D "$pgdata" -U postgres --auth=trust -E UTF8 --locale=C.UTF-8 >/dev/null
  fi
  if ! as_pg "$pgbin/pg_ctl" -D "$pgdata" status >/dev/null 2>&1; then
    as_pg "$pgbin/pg_ctl" -D "$pgdata" -l "$pgdata/server.log" -w -t 60 \
      -o "-p $pgport -c listen_addresses=127.0.0.1 -c unix_socket_directories=''" start >/dev/null
  fi
  # The database is made anew whenever Database/ or the compat file has changed.
  local hash
  hash=$(cat Database/create.sh Database/seed.sql Database/schema/*.sql stubs/SqlServer/compat.sql | sha1sum | cut -c1-40)
  if [ -z "$(psql -h 127.0.0.1 -p "$pgport" -U postgres -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname = '$db'")" ] \
     || [ "$(cat "$rundir/db.hash" 2>/dev/null)" != "$hash" ]; then
    psql -h 127.0.0.1 -p "$pgport" -U postgres -d postgres -qc "DROP DATABASE IF EXISTS $db WITH (FORCE)" >/dev/null
    bash Database/create.sh
    mkdir -p "$rundir"; echo "$hash" >"$rundir/db.hash"
    rm -f "$root/bin/NPOS/Sysbck.dll"
    # Connections pooled by a running stand-in belonged to the dropped database.
    if [ -f "$rundir/standin.pid" ]; then
      kill "$(cat "$rundir/standin.pid")" 2>/dev/null || true
      rm -f "$rundir/standin.pid"
      for _ in $(seq 1 20); do port_open "$tdsport" || break; sleep 0.25; done
    fi
  fi
}

start_standin() {
  if port_open "$tdsport"; then return 0; fi
  if [ ! -f "$standin" ]; then
    echo "The SQL Server stand-in is not built: dotnet build stubs/SqlServer/SqlServerStandIn.csproj" >&2
    exit 1
  fi
  mkdir -p "$rundir"
  nohup dotnet "$standin" --port "$tdsport" --pg "Host=127.0.0.1;Port=$pgport;Username=postgres;Include Error Detail=true" \
    --names "$root/Database" >"$rundir/standin.log" 2>&1 &
  echo $! >"$rundir/standin.pid"
  for _ in $(seq 1 60); do
    if port_open "$tdsport"; then return 0; fi
    sleep 0.5
  done
  echo "The SQL Server stand-in did not start; see $rundir/standin.log" >&2
  exit 1
}

# The licence service (part 137, console start) hosts the licence server's stand-in, which
# refuses every session; the program's licence check asks it at login.
start_licence() {
  local exe=$root/bin/IXLEDEX.LicenseService/IXLEDEX.LicenseService.exe
  if port_open 9000 || [ ! -f "$exe" ]; then return 0; fi
  mkdir -p "$rundir"
  (cd "$(dirname "$exe")" && exec nohup mono IXLEDEX.LicenseService.exe console </dev/null >"$rundir/licence.log" 2>&1) &
  echo $! >"$rundir/licence.pid"
  # The service polls the database every 30 seconds before it opens its endpoint.
  for _ in $(seq 1 150); do
    if port_open 9000; then return 0; fi
    sleep 0.5
  done
  echo "The licence service did not start; see $rundir/licence.log" >&2
  exit 1
}

# The data-state file (Sysbck.dll) beside NPOS.exe, where NPOS.exe and DBBackup.exe compare it
# with the database at their start: an installed store's first synchronization leaves it, so it
# is stamped from the database by the program's own SystemInfoGatherer when the database is new.
stamp_data_state() {
  local dir=$root/bin/NPOS
  if [ ! -f "$dir/NPOS.exe" ] || [ -f "$dir/Sysbck.dll" ]; then return 0; fi
  (cd "$dir" && csharp -r:VeldeBex.dll -r:IXLEDEX.Common.dll -e \
    'VeldeBex.AppConfig.Change(System.IO.Path.GetFullPath("VeldeBex.config")); IXLEDEX.Common.SystemInfoGatherer.WriteDataState("Sysbck.dll", System.DateTime.Now);')
}

# The scheduler service (part 112) is installed and started in the service control manager's
# stand-in (stubs/ServiceControlManager, its sc.exe), under mono-service, as the program's
# installer would: the machine where it is installed is the store server.
sc_exe=$root/bin/ServiceControlManager/sc.exe
scheduler=TORDARIXPOSScheduler
export NPOS_RUNDIR=$rundir
# The programs call sc.exe by name, which Windows finds on the PATH (System32): here a command
# sc.exe on the PATH runs the stand-in's sc.exe beside the calling program (its folder is the
# current one when it is started as README says).
install_sc() {
  local bin=/usr/local/bin
  if [ -e "$bin/sc.exe" ] || [ ! -w "$bin" ]; then return 0; fi
  printf '#!/bin/sh\n# Stand-in for Windows sc.exe on the PATH (stubs/ServiceControlManager).\nexec mono "$PWD/sc.exe" "$@"\n' >"$bin/sc.exe"
  chmod +x "$bin/sc.exe"
}

# TextPrinter (VeldeBex.Windows.Forms) hands a raw print job to CUPS's lp command outside Windows:
# where this machine has no lp of its own, the printer's stand-in (stubs/Printer/lp) is put on the
# PATH as lp.
install_lp() {
  local bin=/usr/local/bin lp
  lp=$(command -v lp || true)
  if [ ! -w "$bin" ] || { [ -n "$lp" ] && ! grep -q stubs/Printer "$lp"; }; then return 0; fi
  cp stubs/Printer/lp "$bin/lp"
}

start_scheduler() {
  local exe=$root/bin/VeldeBex.Scheduler/VeldeBex.Scheduler.exe
  install_sc
  if [ ! -f "$exe" ] || [ ! -f "$sc_exe" ]; then return 0; fi
  # A service left installed by another checkout (another program folder) is installed anew.
  if mono "$sc_exe" query "$scheduler" >/dev/null 2>&1 && ! grep -qxF "BinPath=$exe" "$rundir/services/$scheduler.service" 2>/dev/null; then
    mono "$sc_exe" stop "$scheduler" >/dev/null 2>&1 || true
    mono "$sc_exe" delete "$scheduler" >/dev/null 2>&1 || true
  fi
  if ! mono "$sc_exe" query "$scheduler" >/dev/null; then
    mono "$sc_exe" create "$scheduler" binPath= "$exe" DisplayName= "TORDARIX POS Scheduler" start= auto >/dev/null
  fi
  if ! mono "$sc_exe" query "$scheduler" | grep -q Running; then
    # mono-service does not start over the lock file of a run that was killed.
    local lock=$rundir/services/$scheduler.lock
    if [ -f "$lock" ] && ! kill -0 "$(cat "$lock" 2>/dev/null)" 2>/dev/null; then rm -f "$lock"; fi
    mono "$sc_exe" start "$scheduler" >/dev/null
  fi
}

case "${1:-start}" in
  start)
    start_pg
    start_standin
    start_licence
    stamp_data_state
    start_scheduler
    install_lp
    ;;
  stop)
    if [ -f "$sc_exe" ] && mono "$sc_exe" query "$scheduler" 2>/dev/null | grep -q Running; then
      mono "$sc_exe" stop "$scheduler" >/dev/null || true
    fi
    if [ -f "$rundir/licence.pid" ]; then
      kill "$(cat "$rundir/licence.pid")" 2>/dev/null || true
      rm -f "$rundir/licence.pid"
    fi
    if [ -f "$rundir/standin.pid" ]; then
      kill "$(cat "$rundir/standin.pid")" 2>/dev/null || true
      rm -f "$rundir/standin.pid"
    fi
    if [ -f "$pgdata/PG_VERSION" ] && as_pg "$pgbin/pg_ctl" -D "$pgdata" status >/dev/null 2>&1; then
      as_pg "$pgbin/pg_ctl" -D "$pgdata" -m fast -w stop >/dev/null
    fi
    ;;
  *)
    echo "usage: $0 start|stop" >&2
    exit 2
    ;;
esac
