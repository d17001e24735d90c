#!/usr/bin/env bash
# Starts the API server stand-in on a free local port and the app on the device stand-in against it.
# Usage: ./run.sh [script...]   (commands from each script, the app restarted between scripts, all against one server;
#        no script: commands typed on stdin; the device's data stays in .device/data)
set -euo pipefail
cd "$(dirname "$0")"
out=bin/Debug/net10.0
for project in stubs/Device/Device.csproj stubs/ApiServer/ApiServer.csproj; do
    dotnet build "$project" -v q -nologo >&2
done
port=${VELVIVEX_PORT:-$(python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')}
dotnet "stubs/ApiServer/$out/ApiServer.dll" --urls "http://127.0.0.1:$port" >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 100); do
    (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
    sleep 0.2
done
export VELVIVEX_API_ROOT="http://127.0.0.1:$port/mws/api" VELVIVEX_OIDC_ROOT="http://127.0.0.1:$port/oidc" \
    VELVIVEX_MAPS_ROOT="http://127.0.0.1:$port"
if [ $# -eq 0 ]; then
    dotnet "stubs/Device/$out/Device.dll" --data .device/data
fi
for script in "$@"; do
    dotnet "stubs/Device/$out/Device.dll" --data .device/data "$script"
done
