#!/usr/bin/env bash
# Firebird 3 for the database tool (008/058) and the database tests: installs firebird3.0-server when missing,
# sets the SYSDBA password to a known value (FIREBIRD_PASSWORD, default masterkey) without prompting and
# starts the server on 127.0.0.1:3050. Safe to run again; returns once the port answers.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
PW="${FIREBIRD_PASSWORD:-masterkey}"
ETC=/etc/firebird/3.0
SEC=/var/lib/firebird/3.0/system/security3.fdb

if ! command -v isql-fb >/dev/null || [ ! -x /usr/sbin/fbguard ]; then
  echo "firebird3.0-server firebird3.0-server/password password $PW" | debconf-set-selections 2>/dev/null || true
  apt-get update -qq
  apt-get install -y -qq firebird3.0-server >/dev/null
fi

# Listen on loopback only.
grep -q '^RemoteBindAddress' "$ETC/firebird.conf" \
  || echo 'RemoteBindAddress = 127.0.0.1' >> "$ETC/firebird.conf"

up() { (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null; }
login() { fbsvcmgr 127.0.0.1:service_mgr -user SYSDBA -password "$1" -info_server_version >/dev/null 2>&1; }

if ! pidof fbguard >/dev/null; then
  # Not running: set the password through an embedded connection, then start the guardian.
  echo "create or alter user SYSDBA password '$PW' using plugin Srp; commit;" \
    | su -s /bin/sh firebird -c "isql-fb -q -user SYSDBA $SEC" >/dev/null 2>&1 || true
  mkdir -p /var/run/firebird/3.0 && chown firebird:firebird /var/run/firebird/3.0
  su -s /bin/sh firebird -c "/usr/sbin/fbguard -daemon -forever -pidfile /var/run/firebird/3.0/firebird.pid" || true
fi
for _ in $(seq 1 50); do up && break; sleep 0.2; done

if ! login "$PW"; then
  # Running with another password (e.g. the one the package install generated): change it over the server.
  OLD=$(sed -n 's/^ISC_PASSWORD="\{0,1\}\([^"]*\)"\{0,1\}$/\1/p' "$ETC/SYSDBA.password" 2>/dev/null || true)
  fbsvcmgr 127.0.0.1:service_mgr -user SYSDBA -password "$OLD" -action_modify_user -sec_username SYSDBA -sec_password "$PW"
fi
sed -i "s/^ISC_PASSWORD=.*/ISC_PASSWORD=\"$PW\"/" "$ETC/SYSDBA.password"
login "$PW" && echo "firebird: up on 127.0.0.1:3050 (SYSDBA)"
