#!/usr/bin/env bash
# The start: serves example/bundles on 127.0.0.1 (the bundle server) and runs the example, which reads
# its commands from standard input.  Usage: bash example/start.sh [SCENE] < example/tour.txt
cd "$(dirname "$0")/.." || exit 1
PORT=${PORT:-8000}
python3 -m http.server "$PORT" --bind 127.0.0.1 --directory example/bundles >/dev/null 2>&1 &
server=$!
trap 'kill $server' EXIT
sleep 0.5
BUNDLE_URL=${BUNDLE_URL:-http://127.0.0.1:$PORT/} dotnet run --project example -- "$@"
