#!/bin/sh
# Stand-in for a taxpayer's digital certificate: makes an e-CNPJ-style self-signed test certificate
# (CN "EMPRESA TESTE LTDA:11222333000181", name and CNPJ after ':' as in ICP-Brasil; RSA 2048, valid one year),
# writes it with its private key as a PKCS#12 that Mono can read and imports both into Mono's CurrentUser\My store.
# Usage: stubs/certificado-teste.sh [password (default: teste)] [output folder (default: /tmp/certificado-teste)]
# An existing certificado-teste.pfx in the output folder is imported again instead of being replaced.
set -e

SENHA="${1:-teste}"
PASTA="${2:-/tmp/certificado-teste}"
PFX="$PASTA/certificado-teste.pfx"

mkdir -p "$PASTA"
if [ ! -f "$PFX" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 365 \
        -subj "/C=BR/O=ICP-Brasil/CN=EMPRESA TESTE LTDA:11222333000181" \
        -addext "keyUsage=critical,digitalSignature,nonRepudiation,keyEncipherment" \
        -addext "extendedKeyUsage=clientAuth,emailProtection" \
        -keyout "$PASTA/certificado-teste.key" -out "$PASTA/certificado-teste.crt"
    openssl pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 \
        -inkey "$PASTA/certificado-teste.key" -in "$PASTA/certificado-teste.crt" \
        -name "EMPRESA TESTE LTDA" -passout "pass:$SENHA" -out "$PFX"
fi

certmgr -add -c -p "$SENHA" My "$PFX"
certmgr -importKey -c -p "$SENHA" My "$PFX"
echo "Certificado de teste instalado em CurrentUser\\My: $PFX (senha $SENHA)"
