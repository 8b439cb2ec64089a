#!/usr/bin/env python3
"""Stand-in for the web (the encyclopedia's pages and the program's download site).

The program reaches it as its HTTP proxy (http_proxy=http://127.0.0.1:PORT), so no URL in the
code changes. A request for http://HOST/PATH is answered with the file ROOT/HOST/PATH, the path
percent-decoded ("+" as a space); anything else is a 404. Each request is printed on a line.

    python3 stubs/webproxy.py PORT ROOT
"""
import os
import sys
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        path = os.path.join(self.server.root, url.hostname or "", urllib.parse.unquote_plus(url.path).lstrip("/"))
        print(self.path, flush=True)
        if not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    server.root = sys.argv[2]
    server.serve_forever()
