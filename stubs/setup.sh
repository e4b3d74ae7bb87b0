#!/usr/bin/env bash
# Setup for the stand-in servers (stubs/Servers); idempotent, run as root. Points the host names
# of BioScan's outside services at this machine, makes a CA and the TLS certificate of the
# servers that BioScan reaches over HTTPS in /var/lib/bioscan-stubs (nothing of it is committed), and
# has Mono trust that CA.
set -euo pipefail
dir=/var/lib/bioscan-stubs
mkdir -p "$dir/updates"
for host in matcher.example records.example spire.example members.example licensing.example www.updates-host.example icanhazip.com; do
  grep -qE "^127\.0\.0\.1[[:space:]]+$host([[:space:]]|$)" /etc/hosts || echo "127.0.0.1 $host" >> /etc/hosts
done
if [ ! -f "$dir/ca.crt" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=BioScan stand-in CA" \
    -addext basicConstraints=critical,CA:TRUE -addext keyUsage=keyCertSign,cRLSign \
    -keyout "$dir/ca.key" -out "$dir/ca.crt" 2>/dev/null
fi
names="subjectAltName=DNS:matcher.example,DNS:records.example,DNS:spire.example,DNS:members.example,DNS:www.updates-host.example"
if [ ! -f "$dir/server.crt" ] || [ "$(cat "$dir/server.ext")" != "$names" ]; then
  openssl req -newkey rsa:2048 -nodes -subj "/CN=matcher.example" -keyout "$dir/server.key" -out "$dir/server.csr" 2>/dev/null
  echo "$names" > "$dir/server.ext"
  openssl x509 -req -in "$dir/server.csr" -CA "$dir/ca.crt" -CAkey "$dir/ca.key" -CAcreateserial -days 3650 \
    -extfile "$dir/server.ext" -out "$dir/server.crt" 2>/dev/null
fi
if ! cmp -s "$dir/ca.crt" /usr/local/share/ca-certificates/bioscan-stubs.crt; then
  cp "$dir/ca.crt" /usr/local/share/ca-certificates/bioscan-stubs.crt
  update-ca-certificates > /dev/null
fi
