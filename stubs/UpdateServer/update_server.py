#!/usr/bin/env python3
"""Stand-in for the update server of Windows_Download_ITS (HTTPServer on port 9970).

Serves a folder on 127.0.0.1 under /HTTPServer/:
  POST any path           -> 200 (the downloader's connection check)
  GET  User_DB.xml, IXBENIXUser_DB.xml, 00_Windows_Download_ITS/*  -> open
  GET  SW/...             -> HTTP Basic authentication against the user data in the
                             folder: a customer of User_DB.xml whose ExpirationDate
                             ("yyyy-MM-dd~yyyy-MM-dd") has not ended, or a member of
                             IXBENIXUser_DB.xml. Others get 401.
GET answers carry Content-Length.

usage: update_server.py --root FOLDER [--port 9970] [--host 127.0.0.1]
"""
import argparse
import base64
import datetime
import functools
import http.server
import os
import xml.etree.ElementTree as ET

PREFIX = "/HTTPServer/"


def users(root):
    """name -> (password, expiration) from the folder's user data."""
    found = {}
    for db, tag in (("IXBENIXUser_DB.xml", "Member"), ("User_DB.xml", "Customer")):
        path = os.path.join(root, db)
        if not os.path.isfile(path):
            continue
        for node in ET.parse(path).getroot().iter(tag):
            found[node.findtext("Name", "").strip()] = (
                node.findtext("Password", ""), node.findtext("ExpirationDate", "").strip() if tag == "Customer" else "")
    return found


def authorized(root, header):
    if not header or not header.startswith("Basic "):
        return False
    try:
        name, _, password = base64.b64decode(header[6:]).decode("utf-8").partition(":")
    except ValueError:
        return False
    user = users(root).get(name)
    if user is None or user[0] != password:
        return False
    if user[1]:
        end = datetime.datetime.strptime(user[1].split("~")[1], "%Y-%m-%d").date()
        if end < datetime.date.today():
            return False
    return True


class Handler(http.server.SimpleHTTPRequestHandler):
    def translate(self):
        path = self.path.split("?", 1)[0]
        if not path.startswith(PREFIX):
            return None
        return path[len(PREFIX):]

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        self.rfile.read(length)
        body = b"OK"
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        rel = self.translate()
        if rel is None:
            self.send_error(404)
            return
        if rel.startswith("SW/") and not authorized(self.directory, self.headers.get("Authorization")):
            self.send_response(401)
            self.send_header("WWW-Authenticate", 'Basic realm="HTTPServer"')
            self.send_header("Content-Length", "0")
            self.end_headers()
            return
        self.path = "/" + rel
        super().do_GET()


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--root", required=True)
    parser.add_argument("--port", type=int, default=9970)
    parser.add_argument("--host", default="127.0.0.1")
    args = parser.parse_args()
    handler = functools.partial(Handler, directory=os.path.abspath(args.root))
    server = http.server.ThreadingHTTPServer((args.host, args.port), handler)
    print("serving %s on http://%s:%d%s" % (args.root, args.host, server.server_port, PREFIX), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
