#!/bin/sh
# Part of the bus stand-in: builds the pty shim (LD_PRELOAD for Mono) if missing and prints its path.
#   run.sh        build if missing, print the path of libptyshim.so
#   run.sh shim   the same (path only)
set -e
here=$(cd "$(dirname "$0")" && pwd)
shim="$here/build/libptyshim.so"
if [ ! -f "$shim" ] || [ "$here/ptyshim.c" -nt "$shim" ]; then
    mkdir -p "$here/build"
    gcc -shared -fPIC -o "$shim" "$here/ptyshim.c" -ldl >&2
fi
echo "$shim"
