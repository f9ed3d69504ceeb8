#!/bin/bash
# Starts and stops the bench, the stand-in for the sensor and the calibration stage hardware: two
# socat pty pairs, the program's ends linked as serial ports, and Bench.exe (under mono) on the
# device ends.
#   bench.sh start    (re)start: sensor on $BENCH_SENSOR_PORT (default /dev/ttyUSB40),
#                     stage on $BENCH_STAGE_PORT (default /dev/ttyUSB41)
#   bench.sh stop     stop everything start made and remove the port links
#   bench.sh status   show the ports and whether the processes run
# Files in $BENCH_DIR (default /tmp/bench): sensor, stage (device ends), pids, ports, bench.log (every line in and out
# except the stream), socat-*.log, build.log.
set -u
HERE="$(cd "$(dirname "$0")" && pwd)"
DIR="${BENCH_DIR:-/tmp/bench}"
SENSOR_PORT="${BENCH_SENSOR_PORT:-/dev/ttyUSB40}"
STAGE_PORT="${BENCH_STAGE_PORT:-/dev/ttyUSB41}"
EXE="$HERE/out/Bench.exe"

die() { echo "bench: $*" >&2; exit 1; }

stop() {
    if [ -f "$DIR/pids" ]; then
        local pids pid i
        pids=$(cat "$DIR/pids")
        for pid in $pids; do kill "$pid" 2>/dev/null; done
        for i in $(seq 20); do
            local alive=0
            for pid in $pids; do kill -0 "$pid" 2>/dev/null && alive=1; done
            [ $alive = 0 ] && break
            sleep 0.1
        done
        for pid in $pids; do kill -9 "$pid" 2>/dev/null; done
        rm -f "$DIR/pids"
    fi
    # socat removes its links when it ends; a killed one leaves them dangling. Only dangling links
    # are removed, so a name that another process has taken meanwhile is left alone.
    local p
    for p in $(cat "$DIR/ports" 2>/dev/null) "$DIR/sensor" "$DIR/stage"; do
        [ -L "$p" ] && [ ! -e "$p" ] && rm -f "$p"
    done
    rm -f "$DIR/ports"
}

build() {
    local newer
    newer=$(find "$HERE" -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' \) -newer "$EXE" 2>/dev/null)
    if [ ! -f "$EXE" ] || [ -n "$newer" ]; then
        dotnet build "$HERE/Bench.csproj" -c Release -o "$HERE/out" -nologo -v q >"$DIR/build.log" 2>&1 \
            || { cat "$DIR/build.log" >&2; die "build failed"; }
    fi
}

pair() {   # pair <program-side link> <device-side link> <log name>
    # A port name in use (a device, or another pty pair's link) is never taken over.
    [ -e "$1" ] && { stop; die "$1 is in use; choose another name (BENCH_SENSOR_PORT, BENCH_STAGE_PORT)"; }
    [ -L "$1" ] && rm -f "$1"     #dangling link
    rm -f "$2"
    socat -d -d "pty,raw,echo=0,link=$1" "pty,raw,echo=0,link=$2" >"$DIR/socat-$3.log" 2>&1 &
    echo $! >>"$DIR/pids"
}

start() {
    stop
    mkdir -p "$DIR"
    command -v socat >/dev/null || die "socat not installed"
    command -v mono >/dev/null || die "mono not installed"
    build
    echo "$SENSOR_PORT $STAGE_PORT" >"$DIR/ports"
    pair "$SENSOR_PORT" "$DIR/sensor" sensor
    pair "$STAGE_PORT" "$DIR/stage" stage
    local i
    for i in $(seq 50); do
        [ -e "$SENSOR_PORT" ] && [ -e "$DIR/sensor" ] && [ -e "$STAGE_PORT" ] && [ -e "$DIR/stage" ] && break
        sleep 0.1
    done
    [ -e "$SENSOR_PORT" ] && [ -e "$STAGE_PORT" ] || { stop; die "socat links did not appear (see $DIR/socat-*.log)"; }
    mono "$EXE" "$DIR/sensor" "$DIR/stage" >"$DIR/bench.log" 2>&1 &
    echo $! >>"$DIR/pids"
    for i in $(seq 100); do
        grep -q "bench ready" "$DIR/bench.log" 2>/dev/null && break
        sleep 0.1
    done
    grep -q "bench ready" "$DIR/bench.log" || { cat "$DIR/bench.log" >&2; stop; die "Bench.exe did not start"; }
    echo "bench: sensor on $SENSOR_PORT, stage on $STAGE_PORT (log $DIR/bench.log)"
}

status() {
    [ -f "$DIR/ports" ] && echo "ports: $(cat "$DIR/ports")" || echo "ports: none"
    local pid
    for pid in $(cat "$DIR/pids" 2>/dev/null); do
        kill -0 "$pid" 2>/dev/null && echo "$pid running: $(tr '\0' ' ' </proc/$pid/cmdline)" || echo "$pid gone"
    done
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    status) status ;;
    *) echo "usage: $0 start|stop|status" >&2; exit 2 ;;
esac
