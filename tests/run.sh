#!/usr/bin/env bash
# The one test command (as root): builds everything, sets up and starts the stand-in servers,
# runs the tests under Mono in a virtual display, then stops the servers.
set -euo pipefail
cd "$(dirname "$0")/.."
bash stubs/setup.sh
dotnet build BioScan.sln -nologo -v q
for port in 80 443 3037 8080 8081 13000; do
  if (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null; then
    echo "Port $port is in use: stop the stand-in servers and the BioScan service first." >&2
    exit 1
  fi
done
dotnet stubs/Servers/bin/Debug/net10.0/Servers.dll > /var/lib/bioscan-stubs/servers.log 2>&1 &
servers=$!
trap 'kill $servers' EXIT
for _ in $(seq 100); do
  (echo > /dev/tcp/127.0.0.1/80) 2>/dev/null && break
  sleep 0.2
done
MONO_IOMAP=all xvfb-run -a dotnet test tests/BioScan.Tests.csproj --no-build
