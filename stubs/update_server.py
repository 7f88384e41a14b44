#!/usr/bin/env python3
"""Stand-in for the update server that UpdateChecker asks for
http://updates.example/app/version/version.key. It answers that path with the text of the file
given as its first argument, read at each request, so a run can offer a newer version or the
same one. Start it on this machine and point the program at it as its HTTP proxy:
    python3 stubs/update_server.py server-version.key 8765 &
    http_proxy=http://127.0.0.1:8765 mono GameConfig.exe
Any other path gets 404."""
import http.server
import sys
import urllib.parse


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        # Through a proxy the request line holds the whole URL; asked directly, only the path.
        if urllib.parse.urlsplit(self.path).path != '/app/version/version.key':
            self.send_error(404)
            return
        with open(sys.argv[1], 'rb') as f:
            body = f.read()
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == '__main__':
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 8765
    http.server.HTTPServer(('127.0.0.1', port), Handler).serve_forever()
