#!/usr/bin/env bash
# Starts the program against the device stand-in: builds it all, makes the serial pair with socat,
# starts the stand-in on one end, and runs the program through the launcher on the other, with the
# pty shim preloaded, on the current DISPLAY. Ends what it started when the program exits.
# Options after the command go to the stand-in.
set -eu
top=$(cd "$(dirname "$0")/.." && pwd)
for project in src stubs/launcher stubs/device; do
    dotnet build "$top/$project" -nologo -v q
done
gcc -shared -fPIC -o "$top/stubs/ptyshim.so" "$top/stubs/ptyshim.c" -ldl

run=$(mktemp -d)
socat pty,raw,echo=0,link="$run/device" pty,raw,echo=0,link="$run/tool" &
socat_pid=$!
trap 'kill $socat_pid ${device_pid:-} 2>/dev/null; rm -rf "$run"' EXIT
while [ ! -e "$run/device" ] || [ ! -e "$run/tool" ]; do sleep 0.1; done

mono "$top/stubs/device/bin/Debug/net48/device.exe" "$run/device" "$run/tool" "$run/flash" "$@" > >(tee "$run/device.log") &
device_pid=$!
until grep -q ready "$run/device.log" 2>/dev/null; do sleep 0.1; done

LD_PRELOAD="$top/stubs/ptyshim.so" mono "$top/stubs/launcher/bin/Debug/net48/launcher.exe" "$top/src/bin/Debug/net48/win_iap_ymodem.exe"
