#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, and runs all the tests under Xvfb with the pty
# shim preloaded, so that Mono's SerialPort opens the stand-in's pseudo-terminal.
set -eu
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl
LD_PRELOAD="$PWD/stubs/ptyshim.so" xvfb-run -a dotnet test tests
