#!/usr/bin/env bash
# Start: brings up PostgreSQL, loads the schema and the back-office data, builds and runs the PDV.
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 LANG=pt_BR.UTF-8
out=005_PDVNFCe/bin/Debug/net48

pgsu() { if [ "$(id -u)" -eq 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }

pg_lsclusters 2>/dev/null | grep -q online || pg_ctlcluster 15 main start
pgsu psql -qtAc "SELECT 1 FROM pg_roles WHERE rolname = 'pdv'" | grep -q 1 \
  || pgsu psql -qc "CREATE ROLE pdv LOGIN CREATEDB PASSWORD 'pdv'"
pgsu psql -qtAc "SELECT 1 FROM pg_database WHERE datname = 'pdvnfce'" | grep -q 1 \
  || pgsu createdb -O pdv pdvnfce
PGPASSWORD=pdv PGOPTIONS="-c client_min_messages=warning" psql -q -h 127.0.0.1 -U pdv -d pdvnfce -v ON_ERROR_STOP=1 \
  -f 005_PDVNFCe/db/schema.sql -f stubs/db/retaguarda.sql
bash stubs/db/certificado.sh pdvnfce

dotnet build PDVNFCe.sln -nologo -v q
[ -f "$out/PDV.xml" ] || cp 005_PDVNFCe/PDV.xml "$out/"

# Native device stand-ins (stubs/native) are built by the 005 build into its output.
# Host stand-ins (stubs/Servidores): one program on 127.0.0.1:8080 (https on 8443 with a test certificate), stopped with the PDV.
pids=""
if ! curl -s -o /dev/null http://127.0.0.1:8080/; then
  mono stubs/Servidores/bin/Debug/net48/Servidores.exe 8080 8443 > /tmp/pdv-servidores.log 2>&1 & pids="$pids $!"
fi
# Satisfaction keypad (serial): a pty pair (socat) stands for its port (/tmp/pdv-teclado in PDV.xml); the far end is
# stubs/teclado/teclado.sh (a customer's key: echo 9 > /tmp/pdv-teclado.in). Mono opens the pty with libserialpty.so.
if command -v socat >/dev/null; then
  socat pty,raw,echo=0,link=/tmp/pdv-teclado EXEC:"bash $PWD/stubs/teclado/teclado.sh /tmp/pdv-teclado.in" & pids="$pids $!"
fi
# MF-e Integrador Fiscal (stubs/Integrador): answers the commands of /tmp/pdv-mfe/input in /tmp/pdv-mfe/output.
mono stubs/Integrador/bin/Debug/net48/Integrador.exe /tmp/pdv-mfe/input /tmp/pdv-mfe/output > /tmp/pdv-integrador.log 2>&1 & pids="$pids $!"
trap 'kill $pids 2>/dev/null' EXIT

cd "$out"
export LD_PRELOAD="$PWD/libserialpty.so"
if [ -n "${DISPLAY:-}" ]; then
  mono PDVNFCe.exe
else
  xvfb-run -a -s "-screen 0 1280x1024x24" mono PDVNFCe.exe
fi
