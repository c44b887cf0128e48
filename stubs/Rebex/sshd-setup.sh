#!/usr/bin/env bash
# Test and try setup for the SSH scan (tests/Ssh, README): a real sshd (Debian openssh-server) on
# 127.0.0.1 and a user whose sudo asks for the password. Run as root; running it again changes nothing.
# The same settings reach the tests: RALVORIX_SSH_PORT, RALVORIX_SSH_USER, RALVORIX_SSH_PASS.
set -euo pipefail
port="${RALVORIX_SSH_PORT:-2222}" user="${RALVORIX_SSH_USER:-lsscanpw}" pass="${RALVORIX_SSH_PASS:-Try-Pass-2}"
pidfile=/tmp/ralvorix-sshd.pid

if [ ! -x /usr/sbin/sshd ] || ! command -v sudo >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y openssh-server sudo
fi

id "$user" >/dev/null 2>&1 || useradd -m -s /bin/bash "$user"
echo "$user:$pass" | chpasswd
echo "$user ALL=(ALL) ALL" > /etc/sudoers.d/ralvorix-ssh
chmod 440 /etc/sudoers.d/ralvorix-ssh

if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then
    exit 0
fi
mkdir -p /run/sshd
ssh-keygen -A
/usr/sbin/sshd -p "$port" -o ListenAddress=127.0.0.1 -o PasswordAuthentication=yes -o PidFile="$pidfile"
