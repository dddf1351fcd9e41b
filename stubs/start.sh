#!/usr/bin/env bash
# Starts the program with the device stand-in (not a real device): builds the program, the
# stand-in and the pty shim, links a pseudo-serial pair /tmp/vd3/A - /tmp/vd3/B with socat, puts
# the stand-in on B and starts the program; type /tmp/vd3/A into the main window's port box.
cd "$(dirname "$0")/.." || exit 1
gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl || exit 1
dotnet build stubs/DeviceStub || exit 1
export LANG=ru_RU.UTF-8 LD_PRELOAD="$PWD/stubs/ptyshim.so"
mkdir -p /tmp/vd3 && rm -f /tmp/vd3/A /tmp/vd3/B
socat pty,raw,echo=0,link=/tmp/vd3/A pty,raw,echo=0,link=/tmp/vd3/B &
trap 'kill $(jobs -p) 2>/dev/null' EXIT
while [ ! -e /tmp/vd3/B ]; do sleep 0.1; done
bin=stubs/DeviceStub/bin/Debug/net48
mono "$bin/DeviceStub.exe" /tmp/vd3/B &
echo "Port to type into the main window: /tmp/vd3/A"
cd "$bin" && mono vd3.exe
