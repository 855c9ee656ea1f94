#!/bin/bash
# Stand-in for the Oracle server: starts the local MariaDB when it is not running and loads
# dictionary.sql, the Oracle data dictionary views that the "app" service reads.
set -e
if ! mysqladmin ping --silent >/dev/null 2>&1; then
  service mariadb start >/dev/null || (mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld && (mysqld_safe >/dev/null 2>&1 &))
  for i in $(seq 60); do mysqladmin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
mysql < "$(dirname "$0")/dictionary.sql"
