#!/bin/bash
# Builds the native stand-ins into stubs/native/out/: libkernel32shim.so (kernel32 LoadLibrary /
# FreeLibrary for Mono's dllmap) and libmodemshim.so (LD_PRELOAD modem-line shim for socat ptys).
set -e
cd "$(dirname "$0")"
mkdir -p out
for name in kernel32shim modemshim; do
    if [ ! -f "out/lib$name.so" ] || [ "$name.c" -nt "out/lib$name.so" ]; then
        gcc -shared -fPIC -O2 -Wall -o "out/lib$name.so" "$name.c" -ldl
    fi
done
