#!/bin/bash
# Starts the bench (the stand-in sensor on /dev/ttyUSB40 and stage on /dev/ttyUSB41) and the program
# under Mono, on the current display or under Xvfb when there is none. The bench stops with it.
set -e
cd "$(dirname "$0")"
bash stubs/native/build.sh
dotnet build SelleLin.csproj -nologo -v q
bash stubs/bench/bench.sh start
trap 'bash stubs/bench/bench.sh stop' EXIT
export MONO_IOMAP=all LD_PRELOAD="$PWD/stubs/native/out/libmodemshim.so"
if [ -n "${DISPLAY:-}" ]; then
    mono bin/Debug/net48/SelleLin.exe
else
    xvfb-run -a -s "-screen 0 1280x900x24" mono bin/Debug/net48/SelleLin.exe
fi
