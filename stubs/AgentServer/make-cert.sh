#!/bin/sh
# Test setup for the agent-server stand-in (not the agent's code): makes a CA and a certificate for
# localhost whose subject holds .ralvorix.com, as the agent's relay check asks; binds it to the
# stand-in's https ports with Mono's httpcfg and makes Mono trust the CA for this user (cert-sync
# --user: this user's Mono trust list then holds that CA only; the machine's list stays).
# usage: make-cert.sh [port...]   (default: 9525, the relay; 19525, the tests' relay)
set -e
dir=$HOME/.agentserver-cert
mkdir -p "$dir" && cd "$dir"
# The CA is made once: Mono's store files a CA by its subject, and a new CA of the same name would
# be dropped with the old one.
[ -f ca.crt ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=AgentServer stand-in CA" \
    -addext basicConstraints=critical,CA:TRUE -addext keyUsage=critical,keyCertSign -keyout ca.key -out ca.crt 2>/dev/null
openssl req -newkey rsa:2048 -nodes -subj "/CN=agentserver.ralvorix.com" -keyout server.key -out server.csr 2>/dev/null
printf 'subjectAltName=DNS:localhost\nextendedKeyUsage=serverAuth\n' > server.ext
openssl x509 -req -in server.csr -CA ca.crt -CAkey ca.key -CAcreateserial -days 365 -extfile server.ext -out server.crt 2>/dev/null
openssl x509 -in server.crt -outform DER -out server.cer
openssl rsa -in server.key -outform PVK -pvk-none -out server.pvk 2>/dev/null
for port in ${*:-9525 19525}; do
    httpcfg -del -port "$port" >/dev/null 2>&1 || true
    httpcfg -add -port "$port" -cert server.cer -pvk server.pvk
done
cert-sync --quiet --user ca.crt
