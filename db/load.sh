#!/usr/bin/env bash
# Loads the database schema into PostgreSQL (db/*.sql first, then each area's db/*/*.sql, sorted), creating the role and database when missing.
# Settings: PGHOST (127.0.0.1), PGPORT (5432), DB_NAME / DB_USER / DB_PASSWORD (ixridor).
set -euo pipefail
cd "$(dirname "$0")/.."
export PGHOST=${PGHOST:-127.0.0.1} PGPORT=${PGPORT:-5432} PGOPTIONS="-c client_min_messages=warning"
DB_NAME=${DB_NAME:-ixridor} DB_USER=${DB_USER:-ixridor} DB_PASSWORD=${DB_PASSWORD:-ixridor}
as_postgres() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else sudo -u postgres "$@"; fi; }
if ! PGPASSWORD=$DB_PASSWORD psql -U "$DB_USER" -d "$DB_NAME" -tAc 'select 1' >/dev/null 2>&1; then
    # Through the local socket as the postgres user (peer authentication).
    as_postgres env -u PGHOST psql -v ON_ERROR_STOP=1 -q -d postgres -v u="$DB_USER" -v p="$DB_PASSWORD" <<'SQL'
select format('create role %I login superuser password %L', :'u', :'p') where not exists (select 1 from pg_roles where rolname = :'u') \gexec
SQL
    as_postgres env -u PGHOST psql -v ON_ERROR_STOP=1 -q -d postgres -v d="$DB_NAME" -v u="$DB_USER" <<'SQL'
select format('create database %I owner %I', :'d', :'u') where not exists (select 1 from pg_database where datname = :'d') \gexec
SQL
fi
for f in $(ls db/*.sql; ls db/*/*.sql | sort); do
    PGPASSWORD=$DB_PASSWORD psql -v ON_ERROR_STOP=1 -q -U "$DB_USER" -d "$DB_NAME" -f "$f"
done
echo "db: loaded $(find db -name '*.sql' | wc -l) files into $DB_NAME"
