#!/usr/bin/env bash
# FTP server for the GX2 update tests: vsftpd on 127.0.0.1, local user gx2ftp (password gx2ftp) whose home
# /tmp/gx2-ftp/root stands for a GX2 test stand's file system. Port 21, or 2121 when 21 is taken; the port in use is
# written to /tmp/gx2-ftp/port. Idempotent; vsftpd runs in the background.
set -euo pipefail
DIR=/tmp/gx2-ftp
USER_NAME=gx2ftp

banner() { timeout 3 bash -c "exec 3<>/dev/tcp/127.0.0.1/$1 && head -c 3 <&3" 2>/dev/null || true; }
listening() { timeout 2 bash -c "exec 3<>/dev/tcp/127.0.0.1/$1" 2>/dev/null; }

if [ -f "$DIR/port" ] && [ -f "$DIR/vsftpd.conf" ] && [ "$(banner "$(cat "$DIR/port")")" = 220 ]; then
  echo "vsftpd already on 127.0.0.1:$(cat "$DIR/port")"
  exit 0
fi

if ! [ -x /usr/sbin/vsftpd ]; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get update -qq
  apt-get install -y -qq vsftpd >/dev/null
fi

mkdir -p "$DIR/root" /var/run/vsftpd/empty
id "$USER_NAME" >/dev/null 2>&1 || useradd -M -d "$DIR/root" -s /usr/sbin/nologin "$USER_NAME"
echo "$USER_NAME:$USER_NAME" | chpasswd
chown "$USER_NAME" "$DIR/root"
printf 'auth required pam_unix.so\naccount required pam_unix.so\n' > /etc/pam.d/vsftpd-gx2

PORT=21
listening 21 && PORT=2121
cat > "$DIR/vsftpd.conf" <<CONF
listen=YES
listen_ipv6=NO
listen_address=127.0.0.1
listen_port=$PORT
background=YES
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
chroot_local_user=NO
userlist_enable=NO
pam_service_name=vsftpd-gx2
secure_chroot_dir=/var/run/vsftpd/empty
seccomp_sandbox=NO
isolate=NO
isolate_network=NO
pasv_enable=YES
pasv_min_port=40000
pasv_max_port=40100
xferlog_enable=YES
vsftpd_log_file=$DIR/vsftpd.log
CONF
/usr/sbin/vsftpd "$DIR/vsftpd.conf"
for _ in $(seq 1 25); do
  if [ "$(banner $PORT)" = 220 ]; then
    echo "$PORT" > "$DIR/port"
    echo "vsftpd on 127.0.0.1:$PORT, user $USER_NAME, root $DIR/root"
    exit 0
  fi
  sleep 0.2
done
echo "vsftpd did not start on 127.0.0.1:$PORT" >&2
exit 1
