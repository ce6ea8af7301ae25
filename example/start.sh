#!/usr/bin/env bash
# Starts the game server stand-in on a loopback port, runs the example against it, then stops the server.
set -euo pipefail
cd "$(dirname "$0")/.."
port=${BACKEND_PORT:-8080}
dotnet build Game.slnx -v q -nologo >/dev/null
dotnet stubs/Backend/bin/Debug/net10.0/Backend.dll "$port" >/dev/null &
server=$!
trap 'kill $server' EXIT
sleep 1
BACKEND_URL="http://127.0.0.1:$port/" dotnet example/bin/Debug/net10.0/Example.dll
