#!/usr/bin/env python3
"""Stand-in for the Bloglines update service, an HTTP proxy on 127.0.0.1:PORT:
python3 stubs/update.py PORT ACCOUNTS. ACCOUNTS has "email count" lines, read at each request."""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit, parse_qs


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if url.path != "/update":
            return self.send_error(404)
        user = parse_qs(url.query).get("user", [""])[0]
        with open(sys.argv[2]) as accounts:
            counts = dict(line.split() for line in accounts if line.strip())
        self.send_response(200)
        self.end_headers()
        self.wfile.write(("|%s||" % counts.get(user, "-1")).encode())


HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
