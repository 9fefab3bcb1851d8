#!/usr/bin/env bash
# Stand-in for SQL Server: installs and starts Debian's PostgreSQL, gives the user who runs the
# programs a login over the local socket, and loads AdventureWorks afresh.
set -e
kullanici=${SUDO_USER:-$(id -un)}
command -v pg_ctlcluster >/dev/null || { apt-get update; apt-get install -y postgresql; }
service postgresql start
runuser -u postgres -- createuser "$kullanici" 2>/dev/null || true
runuser -u postgres -- dropdb --if-exists AdventureWorks
runuser -u postgres -- createdb -O "$kullanici" AdventureWorks
runuser -u "$kullanici" -- psql -q -v ON_ERROR_STOP=1 -d AdventureWorks < "$(dirname "$0")/AdventureWorks.sql"
