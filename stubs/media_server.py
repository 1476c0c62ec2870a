# Stand-in for the media server that FileController downloads files through (appSetting MediaServerHost):
# a small HTTP server on 127.0.0.1 that answers its one call from the web app's upload folder.
#   GET /api/FileManager/GetFile?filePath=<path>  -> the bytes of <path> under UPLOAD_FOLDER, or 404
# usage: media_server.py PORT UPLOAD_FOLDER
import os, sys, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

PORT, UPLOADS = int(sys.argv[1]), os.path.realpath(sys.argv[2])


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlparse(self.path)
        path = os.path.realpath(os.path.join(UPLOADS, urllib.parse.parse_qs(url.query).get("filePath", [""])[0]))
        status, data = 404, b"not found"
        if url.path == "/api/FileManager/GetFile" and path.startswith(UPLOADS + os.sep) and os.path.isfile(path):
            with open(path, "rb") as f:
                status, data = 200, f.read()
        self.send_response(status)
        self.send_header("Content-Type", "application/octet-stream")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
