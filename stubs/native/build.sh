#!/usr/bin/env bash
# Builds the native device stand-ins (every stubs/native/*.c -> lib<name>.so) into the folder given ($1).
set -e
here="$(cd "$(dirname "$0")" && pwd)"; out="${1:?output folder}"
mkdir -p "$out"
for c in "$here"/*.c; do
  [ -e "$c" ] || continue
  n=$(basename "$c" .c)
  [ "$out/lib$n.so" -nt "$c" ] && [ "$out/lib$n.so" -nt "$here/pinpad.h" ] || gcc -shared -fPIC -O2 -o "$out/lib$n.so" "$c"
done
