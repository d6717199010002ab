#!/bin/bash
# Installs Debian's PostgreSQL when missing, starts it, and creates the role and the
# databases of src/appsettings.json (program) and tests/appsettings.json (tests) with
# the schema. Run as root; running it again keeps the data.
set -euo pipefail
cd "$(dirname "$0")/.."

if ! command -v pg_ctlcluster >/dev/null || [ -z "$(pg_lsclusters -h)" ]; then
   apt-get update
   DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
read -r version cluster _ < <(pg_lsclusters -h | head -n1)
pg_ctlcluster "$version" "$cluster" start >/dev/null 2>&1 || pg_ctlcluster "$version" "$cluster" status >/dev/null

as_postgres() { su postgres -c "psql -v ON_ERROR_STOP=1 -q $*"; }
as_postgres "-tc \"SELECT 1 FROM pg_roles WHERE rolname = 'sobresee'\"" | grep -q 1 ||
   as_postgres "-c \"CREATE ROLE sobresee LOGIN PASSWORD 'sobresee'\""
for db in sobresee sobresee_test; do
   as_postgres "-tc \"SELECT 1 FROM pg_database WHERE datname = '$db'\"" | grep -q 1 ||
      as_postgres "-c \"CREATE DATABASE $db OWNER sobresee\""
   PGPASSWORD=sobresee PGOPTIONS="-c client_min_messages=warning" psql -v ON_ERROR_STOP=1 -q -h localhost -U sobresee -d "$db" -f src/schema.sql
done
