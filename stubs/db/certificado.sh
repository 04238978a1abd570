#!/usr/bin/env bash
# Stand-in for the store's A1 certificate (back-office data): a self-signed test certificate made here with
# openssl (never a real one), loaded into pdv_cx_nfce_certificado of branch 1 with its PIN and CSC.
# Usage: certificado.sh [database]   (PGPASSWORD/psql as in start.sh)
set -euo pipefail
db="${1:-pdvnfce}"
dir="$(mktemp -d)"; trap 'rm -rf "$dir"' EXIT
openssl req -x509 -newkey rsa:2048 -nodes -days 365 -subj "/CN=FARMACIA MODELO LTDA:11222333000181" \
  -keyout "$dir/cert.key" -out "$dir/cert.crt" 2>/dev/null
# PKCS#12 with SHA1/3DES, which Mono reads.
openssl pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -passout pass:pdv1234 \
  -inkey "$dir/cert.key" -in "$dir/cert.crt" -out "$dir/cert.pfx"
hex=$(od -An -v -tx1 "$dir/cert.pfx" | tr -d ' \n')
PGPASSWORD=pdv psql -q -h 127.0.0.1 -U pdv -d "$db" -v ON_ERROR_STOP=1 -v hex="$hex" <<'SQL'
INSERT INTO pdv_cx_nfce_certificado (cd_filial, arq_certificado, pintoken, serie, id_token, csc_token)
VALUES (1, decode(:'hex', 'hex'), 'pdv1234', '01', '000001', 'CSC-LOJA-0001')
ON CONFLICT (cd_filial) DO NOTHING;
SQL
