#!/usr/bin/env bash
# Makes the library database ready: installs PostgreSQL where missing, starts it, creates the
# role and the database that the ConnectionString of the given config file names (default: this
# folder's App.config) and loads schema.sql into a database that has no tables yet.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
config=${1:-$here/App.config}

if ! command -v pg_lsclusters >/dev/null 2>&1; then
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
version=$(ls /usr/lib/postgresql | sort -V | tail -n 1)
pg_lsclusters -h | grep -q "^$version main" || pg_createcluster "$version" main >/dev/null
pg_lsclusters -h | grep -q "^$version main .* online" || pg_ctlcluster "$version" main start

setting() { sed -n "s/.*ConnectionString.*[\";]$1=\([^;\"]*\).*/\1/p" "$config"; }
database=$(setting Database)
user=$(setting Username)
password=$(setting Password)
psql_admin() { su postgres -c "psql -v ON_ERROR_STOP=1 -qtA $*"; }

if [ -z "$(psql_admin "-c \"SELECT 1 FROM pg_roles WHERE rolname = '$user'\"")" ]; then
	psql_admin "-c \"CREATE ROLE $user LOGIN PASSWORD '$password'\""
fi
if [ -z "$(psql_admin "-c \"SELECT 1 FROM pg_database WHERE datname = '$database'\"")" ]; then
	psql_admin "-c \"CREATE DATABASE $database OWNER $user\""
fi
export PGPASSWORD=$password
if [ -z "$(psql -h localhost -U "$user" -d "$database" -qtA -c "SELECT to_regclass('project')")" ]; then
	psql -h localhost -U "$user" -d "$database" -q -v ON_ERROR_STOP=1 -f "$here/schema.sql"
fi
echo "database $database ready"
