#!/bin/bash
# Starts the player with what it needs from stubs/: the services stand-in as the HTTP proxy, the
# browser stand-in on PATH, pulseaudio's null sink as the sound device, and Xvfb when there is no
# display. Build first (dotnet build CyroLia.sln).
# usage: ./start.sh [media files or folders...]
# SERVICES_FOLDER names the folder the services stand-in serves (default stubs/Services/www).
set -e
DIR="$(cd "$(dirname "$0")" && pwd)"
PORT=${SERVICES_PORT:-8123}
export MONO_IOMAP=all
pulseaudio --check 2>/dev/null || pulseaudio -D --exit-idle-time=-1 --load=module-null-sink \
  --load=module-native-protocol-unix --system=false
mono "$DIR/stubs/Services/bin/Debug/net48/Services.exe" "$PORT" "${SERVICES_FOLDER:-$DIR/stubs/Services/www}" &
trap "kill $!" EXIT
export http_proxy=http://127.0.0.1:$PORT
export PATH="$DIR/stubs/Browser:$PATH"
if [ -z "$DISPLAY" ]; then
  xvfb-run -a -s "-screen 0 1024x768x24" mono "$DIR/002_CyroLia/bin/Debug/net48/CyroLia.exe" "$@"
else
  mono "$DIR/002_CyroLia/bin/Debug/net48/CyroLia.exe" "$@"
fi
