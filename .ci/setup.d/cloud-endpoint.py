#!/usr/bin/env python3
"""Local stand-in for the cloud's node registration endpoint (036 RegisterNodeInCloudHandler), on 127.0.0.1.

POST /api/service with the form fields code, name and nodeId. A known registration code (REGISTRATION_CODES,
comma separated, default A2-TEST-CODE and A2CODE, a code of the length alphaCONTROL's
cloud screen accepts) answers 200 with the client certificate (PFX made by mosquitto.sh) as body
and the elronex-* headers that name the node, customer and the local broker/endpoint; any other code answers 404.
Usage: cloud-endpoint.py [port] [pfx file]
"""
import os
import sys
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 4201
PFX = sys.argv[2] if len(sys.argv) > 2 else "/tmp/elronex-mqtt/client.pfx"
CODES = os.environ.get("REGISTRATION_CODES", "A2-TEST-CODE,A2CODE").split(",")


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        form = parse_qs(self.rfile.read(length).decode("utf-8"))
        code = form.get("code", [""])[0]
        node_id = form.get("nodeId", [""])[0]
        if self.path.rstrip("/") != "/api/service" or code not in CODES or not node_id:
            self.send_response(404)
            self.send_header("Content-Length", "0")
            self.end_headers()
            return
        with open(PFX, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "application/x-pkcs12")
        self.send_header("Content-Length", str(len(body)))
        self.send_header("elronex-cloud-node-id", str(uuid.uuid4()))
        self.send_header("elronex-client-id", "test-customer")
        self.send_header("elronex-company-name", "Test Company")
        self.send_header("elronex-iot-endpoint", "localhost")
        self.send_header("elronex-api-endpoint", "http://127.0.0.1:%d" % PORT)
        self.send_header("elronex-thing-name", "a2-node-" + node_id)
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
