#!/usr/bin/env bash
# Creates the program's database in PostgreSQL (started by scripts/standins.sh): the SQL Server
# stand-in's compat.sql, then the schema files Database/schema/*.sql in name order, then the seed
# Database/seed.sql (the terminal's name is this machine's name).
# Settings: NPOS_PG_HOST (127.0.0.1), NPOS_PG_PORT (54329), NPOS_DB (npos), NPOS_DATA_VERSION
# (001000000: the data version, equal to the program's NPOS.version).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
host=${NPOS_PG_HOST:-127.0.0.1}
port=${NPOS_PG_PORT:-54329}
db=${NPOS_DB:-npos}
psql=(psql -h "$host" -p "$port" -U postgres -v ON_ERROR_STOP=1 -q -X)
export PGOPTIONS="-c client_min_messages=warning"
shopt -s nullglob

"${psql[@]}" -d postgres -c "CREATE DATABASE \"$db\""
# A database left half made is dropped, so that the next start makes it again.
trap '"${psql[@]}" -d postgres -c "DROP DATABASE IF EXISTS \"$db\""' ERR
"${psql[@]}" -d "$db" -c "ALTER DATABASE \"$db\" SET search_path = public, msdb"
"${psql[@]}" -d "$db" -f "$here/../stubs/SqlServer/compat.sql"
for f in "$here"/schema/*.sql; do
  "${psql[@]}" -d "$db" -f "$f"
done
"${psql[@]}" -d "$db" -v machine="$(hostname | cut -d. -f1)" -v version="${NPOS_DATA_VERSION:-001000000}" \
  -f "$here/seed.sql"
