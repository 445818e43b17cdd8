# Stand-in for the news server: answers a posted form with the item news.json holds for its launch number,
# or with an empty body. Usage: python3 stubs/news_server.py [PORT]
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from pathlib import Path
from urllib.parse import parse_qs

NEWS = json.loads((Path(__file__).parent / "news.json").read_text())


class NewsHandler(BaseHTTPRequestHandler):
    def do_POST(self):
        form = parse_qs(self.rfile.read(int(self.headers["Content-Length"])).decode())
        item = NEWS.get(form.get("launch", [""])[0])
        body = json.dumps(item).encode() if item else b""
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("localhost", int(sys.argv[1]) if len(sys.argv) > 1 else 8000), NewsHandler).serve_forever()
