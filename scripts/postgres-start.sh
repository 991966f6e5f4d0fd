#!/usr/bin/env bash
# Starts Debian's PostgreSQL on this machine and makes the PostGIS database that App.config names
# (PG:host=localhost dbname=ixlera user=ixlera password=ixlera).
set -e
version=$(ls /usr/lib/postgresql | sort -n | tail -1)
start() { pg_ctlcluster "$version" main start 2>/dev/null || pg_ctlcluster "$version" main status >/dev/null; }
# A server that ended with its machine leaves its socket lock behind, and a new process may have its pid.
start || { rm -f /var/run/postgresql/.s.PGSQL.*.lock; start; }
sql() { su postgres -c "psql -v ON_ERROR_STOP=1 -tAc \"$1\" ${2:-}"; }
[ "$(sql "select 1 from pg_roles where rolname='ixlera'")" = 1 ] || sql "create role ixlera login password 'ixlera'"
[ "$(sql "select 1 from pg_database where datname='ixlera'")" = 1 ] || su postgres -c "createdb -O ixlera ixlera"
sql "create extension if not exists postgis" ixlera >/dev/null 2>&1
