#!/usr/bin/python3
"""Stand-in for the terminal: the device itself can't be had here.

A small SFTP server on 127.0.0.1, port 22, that accepts only the user name and password that
lannenexFTPWebRequest sends, and serves real files from the folder named on the command line,
in which ram0/ is made as on the terminal. Paths cannot leave that folder.

    /usr/bin/python3 stubs/terminal_sftp.py FOLDER
"""
import os
import socket
import sys
import threading

import paramiko

USER = "YOUR_SFTP_USER"
PASSWORD = "YOUR_SFTP_PASSWORD"
ROOT = os.path.abspath(sys.argv[1])


class Terminal(paramiko.ServerInterface):
    def get_allowed_auths(self, username):
        return "password"

    def check_auth_password(self, username, password):
        if username == USER and password == PASSWORD:
            return paramiko.AUTH_SUCCESSFUL
        return paramiko.AUTH_FAILED

    def check_channel_request(self, kind, chanid):
        if kind == "session":
            return paramiko.OPEN_SUCCEEDED
        return paramiko.OPEN_FAILED_ADMINISTRATIVELY_PROHIBITED


class TerminalFiles(paramiko.SFTPServerInterface):
    def local(self, path):
        # normpath of an absolute path drops every ".." that would climb above "/".
        return os.path.join(ROOT, os.path.normpath("/" + path).lstrip("/"))

    def stat(self, path):
        try:
            return paramiko.SFTPAttributes.from_stat(os.stat(self.local(path)))
        except OSError as e:
            return paramiko.SFTPServer.convert_errno(e.errno)

    lstat = stat

    def mkdir(self, path, attr):
        try:
            os.mkdir(self.local(path))
        except OSError as e:
            return paramiko.SFTPServer.convert_errno(e.errno)
        return paramiko.SFTP_OK

    def open(self, path, flags, attr):
        try:
            fd = os.open(self.local(path), flags, 0o644)
        except OSError as e:
            return paramiko.SFTPServer.convert_errno(e.errno)
        handle = paramiko.SFTPHandle(flags)
        handle.readfile = handle.writefile = os.fdopen(fd, "r+b" if flags & os.O_RDWR else ("wb" if flags & os.O_WRONLY else "rb"))
        return handle


def serve(conn, host_key):
    transport = paramiko.Transport(conn)
    transport.add_server_key(host_key)
    transport.set_subsystem_handler("sftp", paramiko.SFTPServer, TerminalFiles)
    try:
        transport.start_server(server=Terminal())
    except (paramiko.SSHException, EOFError, OSError):
        return
    transport.join()


def main():
    os.makedirs(os.path.join(ROOT, "ram0"), exist_ok=True)
    host_key = paramiko.RSAKey.generate(2048)
    listener = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    listener.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    listener.bind(("127.0.0.1", 22))
    listener.listen(5)
    print("terminal stand-in listening on 127.0.0.1:22, files in " + ROOT, flush=True)
    while True:
        conn, _ = listener.accept()
        threading.Thread(target=serve, args=(conn, host_key), daemon=True).start()


if __name__ == "__main__":
    main()
