#!/usr/bin/env bash
# MQTT broker for the cloud link (036/051): mosquitto on 127.0.0.1:8883 (TLS 1.2, client certificate required).
# Makes a test CA, a server certificate (localhost, 127.0.0.1) and a client certificate with openssl in
# /tmp/elronex-mqtt; client.pfx is the certificate the local registration endpoint hands out. The CA is added to
# Mono's user trust store, since the add-in checks the broker against the machine's trust. Idempotent; returns
# once the port answers.
set -euo pipefail
DIR=/tmp/elronex-mqtt
HERE="$(dirname "$(readlink -f "$0")")"
PORT="${MQTT_PORT:-8883}"
PFX_PASSWORD=PFX_PASSWORD_PLACEHOLDER

listening() { timeout 2 bash -c "exec 3<>/dev/tcp/127.0.0.1/$1" 2>/dev/null; }

if ! [ -x /usr/sbin/mosquitto ]; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get update -qq
  apt-get install -y -qq mosquitto mosquitto-clients >/dev/null
fi

mkdir -p "$DIR"
cd "$DIR"
if ! [ -f client.pfx ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=Elronex Test CA" \
    -keyout ca.key -out ca.crt 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=localhost" -keyout server.key -out server.csr 2>/dev/null
  printf 'subjectAltName=DNS:localhost,IP:127.0.0.1\nextendedKeyUsage=serverAuth\n' > server.ext
  openssl x509 -req -in server.csr -CA ca.crt -CAkey ca.key -CAcreateserial -days 3650 \
    -extfile server.ext -out server.crt 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=elronex-a2-node" -keyout client.key -out client.csr 2>/dev/null
  printf 'extendedKeyUsage=clientAuth\n' > client.ext
  openssl x509 -req -in client.csr -CA ca.crt -CAkey ca.key -CAcreateserial -days 3650 \
    -extfile client.ext -out client.crt 2>/dev/null
  # 3DES/SHA1 PKCS#12, the form Mono reads (OpenSSL 3 defaults to AES/PBKDF2).
  openssl pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -inkey client.key -in client.crt -passout "pass:$PFX_PASSWORD" -out client.pfx
fi
cert-sync --user "$DIR/ca.crt" >/dev/null

cat > mosquitto.conf <<CONF
per_listener_settings false
allow_anonymous false
listener $PORT 127.0.0.1
cafile $DIR/ca.crt
certfile $DIR/server.crt
keyfile $DIR/server.key
tls_version tlsv1.2
require_certificate true
use_identity_as_username true
CONF
chmod 644 "$DIR"/*.key

if ! listening "$PORT"; then
  /usr/sbin/mosquitto -c "$DIR/mosquitto.conf" -d
fi
for _ in $(seq 1 50); do listening "$PORT" && break; sleep 0.2; done
listening "$PORT" && echo "mosquitto: up on 127.0.0.1:$PORT (TLS, certificates in $DIR)"

# The cloud's registration endpoint, answered locally (cloud-endpoint.py) on 127.0.0.1:4201.
API_PORT="${REGISTRATION_PORT:-4201}"
if ! listening "$API_PORT"; then
  nohup python3 "$HERE/cloud-endpoint.py" "$API_PORT" "$DIR/client.pfx" \
    >"$DIR/cloud-endpoint.log" 2>&1 &
fi
for _ in $(seq 1 50); do listening "$API_PORT" && break; sleep 0.2; done
listening "$API_PORT" && echo "registration endpoint: up on http://127.0.0.1:$API_PORT"
