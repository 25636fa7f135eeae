#!/usr/bin/env python3
"""Stand-in for uTorrent's Web UI, serving only what AutoUTorrent calls, on 127.0.0.1.

GET /gui/token.html gives a new token and GUID cookie; GET /gui/?token=T&action=setsetting&s=NAME&v=VALUE...
stores and prints each setting and answers the settings held as JSON. Both need HTTP Basic auth.
Usage: utorrent_webui.py [port [user [password]]]  (defaults 18424 admin password)
"""
import base64
import json
import sys
import uuid
from http.server import BaseHTTPRequestHandler, HTTPServer
from http.cookies import SimpleCookie
from urllib.parse import urlsplit, parse_qsl

port = int(sys.argv[1]) if len(sys.argv) > 1 else 18424
user = sys.argv[2] if len(sys.argv) > 2 else "admin"
password = sys.argv[3] if len(sys.argv) > 3 else "password"
tokens = {}  # token -> the GUID cookie issued with it
settings = {}


class WebUI(BaseHTTPRequestHandler):
    def answer(self, status, body, content_type="text/html", cookie=None):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        if cookie:
            self.send_header("Set-Cookie", "GUID=" + cookie + "; path=/")
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        expected = "Basic " + base64.b64encode((user + ":" + password).encode()).decode()
        if self.headers.get("Authorization") != expected:
            return self.answer(401, b"invalid request")
        url = urlsplit(self.path)
        if url.path == "/gui/token.html":
            token, guid = uuid.uuid4().hex, uuid.uuid4().hex
            tokens[token] = guid
            page = "<html><div id='token' style='display:none;'>" + token + "</div></html>"
            return self.answer(200, page.encode(), cookie=guid)
        query = parse_qsl(url.query)
        params = dict(query)
        cookie = SimpleCookie(self.headers.get("Cookie", "")).get("GUID")
        if url.path != "/gui/" or params.get("action") != "setsetting":
            return self.answer(404, b"invalid request")
        if params.get("token") not in tokens or cookie is None or cookie.value != tokens[params["token"]]:
            return self.answer(400, b"invalid request")
        names = [v for k, v in query if k == "s"]
        values = [v for k, v in query if k == "v"]
        for name, value in zip(names, values):
            settings[name] = value
            print(name, value, flush=True)
        self.answer(200, json.dumps({"settings": settings}).encode(), "application/json")

    def log_message(self, format, *args):
        pass


server = HTTPServer(("127.0.0.1", port), WebUI)
print("uTorrent Web UI stand-in on http://127.0.0.1:%d/gui/" % port, flush=True)
server.serve_forever()
