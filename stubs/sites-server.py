#!/usr/bin/env python3
"""Stand-in for the webcast sites: an HTTP proxy on 127.0.0.1 that answers GET http://host/path?query
with the file ROOT/host/path?query, and 404 when there is none. Usage: sites-server.py ROOT PORT"""
import os
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit

root, port = sys.argv[1], int(sys.argv[2])


class Sites(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        name = os.path.join(root, url.netloc, url.path.lstrip("/") + ("?" + url.query if url.query else ""))
        status, body = (200, open(name, "rb").read()) if os.path.isfile(name) else (404, b"Not found")
        self.send_response(status)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", port), Sites).serve_forever()
