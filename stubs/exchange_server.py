#!/usr/bin/env python3
# Stand-in for the national price database exchange (CSDLGIAQG) that TraoDoiDuLieuGiaQGController
# posts to: a small HTTP server on 127.0.0.1 (the appSetting urlDomainCSDLGIAQG points at it).
#   POST /  form grant_type=<password>   -> {"Success": true, "Data": "<token>"} or 401
#   POST /apiCSDLGIA/1.0/hosokekhai/HoSoKeKhaiGiaThiTruong  with "Authorization: Bearer <token>"
#        -> records the JSON body as one line of the received file, {"Success": true, "Data": <n>}; 401 without a valid token
# usage: exchange_server.py PORT PASSWORD RECEIVED_FILE
import json, secrets, sys, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

PORT, PASSWORD, RECEIVED = int(sys.argv[1]), sys.argv[2], sys.argv[3]
TOKENS = set()


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, body):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8")
        path = urllib.parse.urlparse(self.path).path.rstrip("/")
        if path == "":
            form = urllib.parse.parse_qs(body)
            if form.get("grant_type", [""])[0] != PASSWORD:
                return self.answer(401, {"Success": False, "ErrorCode": "invalid_grant"})
            token = secrets.token_hex(16)
            TOKENS.add(token)
            return self.answer(200, {"Success": True, "Data": token})
        if path == "/apiCSDLGIA/1.0/hosokekhai/HoSoKeKhaiGiaThiTruong":
            auth = self.headers.get("Authorization", "")
            if not auth.startswith("Bearer ") or auth[7:] not in TOKENS:
                return self.answer(401, {"Success": False, "ErrorCode": "invalid_token"})
            with open(RECEIVED, "a", encoding="utf-8") as f:
                f.write(json.dumps(json.loads(body), ensure_ascii=False) + "\n")
            with open(RECEIVED, encoding="utf-8") as f:
                return self.answer(200, {"Success": True, "Data": sum(1 for _ in f)})
        self.answer(404, {"Success": False, "ErrorCode": "not_found"})

    def log_message(self, *args):
        pass


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
