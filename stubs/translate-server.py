#!/usr/bin/env python3
"""Stand-in for the translation server behind SettingsStorage.download_link.

python3 stubs/translate-server.py PORT listens on 127.0.0.1:PORT and answers
GET /download/valve-steam-client/NAME.zip with a zip built at request time from
stubs/translations/NAME/. It takes the request target as a plain path or as an
absolute URI, as a proxy receives it, so the program reaches it through http_proxy.
"""
import io, os, re, sys, zipfile
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit

TRANSLATIONS = os.path.join(os.path.dirname(os.path.abspath(__file__)), "translations")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        match = re.fullmatch(r"/download/valve-steam-client/([^/]+)\.zip", urlsplit(self.path).path)
        folder = match and os.path.join(TRANSLATIONS, match.group(1))
        if not folder or not os.path.isdir(folder):
            self.send_error(404)
            return
        data = io.BytesIO()
        with zipfile.ZipFile(data, "w", zipfile.ZIP_DEFLATED) as archive:
            for root, _, files in os.walk(folder):
                for name in sorted(files):
                    path = os.path.join(root, name)
                    archive.write(path, os.path.relpath(path, folder).replace(os.sep, "/"))
        body = data.getvalue()
        self.send_response(200)
        self.send_header("Content-Type", "application/zip")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
