# Stand-in for the exam portal's web server, a licence server outside this project:
# it refuses every activation and sign-in. Run: python3 stubs/exam_portal.py PORT
import datetime, json, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit

members = set()


class Portal(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        method, user = url.path.strip("/"), q.get("user", "")
        if method == "GetOffineActiveCode":
            r = {"status": 1, "rspMsg": "Card %s can't be activated" % q.get("card")}
        elif method == "Login":
            r = {"status": 1, "rspMsg": "Sign-in refused"}
        elif method == "GetCurrentTimeVer":
            r = {"status": 0, "Data": datetime.datetime.now().isoformat()}
        elif method == "Register" and (not user or user in members):
            r = {"status": 1, "rspMsg": "User name '%s' is empty or taken" % user}
        elif method == "Register":
            members.add(user)
            r = {"status": 0}
        body = json.dumps(r).encode()
        self.send_response(200)
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", int(sys.argv[1])), Portal).serve_forever()
