# Stand-in for the public address service https://api.ipify.org: answers every GET
# with the caller's address as plain text. Usage: python3 stubs/ipify.py PORT
import http.server
import sys


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        body = self.client_address[0].encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


http.server.HTTPServer(("", int(sys.argv[1])), Handler).serve_forever()
