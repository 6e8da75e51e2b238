#!/usr/bin/python3
"""Stand-in for the vendor's FTP update server: pyftpdlib on 127.0.0.1:21 serving files/ (fw/software/ holds
the info files the code reads, Infomation.txt and Information.txt, and the package they name) to the users
the code names (or the folder given as the only argument, e.g. one whose fw/software/Information.txt names a
newer version). SIZE is answered in ASCII mode too: Mono's FtpWebRequest sends SIZE before TYPE I.
Several servers may listen side by side (SO_REUSEPORT), so parallel test runs each start their own.
Run with Debian's /usr/bin/python3 (python3-pyftpdlib); start.sh and stop.sh run it in the background."""
import os
import socket
import sys

from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

ROOT = sys.argv[1] if len(sys.argv) > 1 else os.path.join(os.path.dirname(os.path.abspath(__file__)), 'files')
USERS = [('<ftp-user>', '<ftp-password>'),    # AutoUpdate Udpate.cs
         ('AutoUpdate', '<FTP_PASSWORD>')]    # RenraTro frmMain.cs


class Handler(FTPHandler):
    def ftp_SIZE(self, path):
        kind, self._current_type = self._current_type, 'i'
        try:
            FTPHandler.ftp_SIZE(self, path)
        finally:
            self._current_type = kind


def main():
    authorizer = DummyAuthorizer()
    for user, password in USERS:
        authorizer.add_user(user, password, ROOT, perm='elr')
    Handler.authorizer = authorizer
    sock = socket.socket()
    sock.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    sock.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEPORT, 1)
    sock.bind(('127.0.0.1', 21))
    sock.listen(5)
    server = FTPServer(sock, Handler)
    print('listening on 127.0.0.1:21', flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
