#!/usr/bin/env python3
"""Stand-in for the GeoNames web service findNearbyPlaceName (http://ws.geonames.org), which
MainWindow.GetLocationWebservice asks for the place name of a coordinate. It answers
/findNearbyPlaceName?lat=..&lng=..[&radius=km] with the place of orte.csv (name,lat,lng) nearest
to lat/lng, in the XML shape the caller reads (//geonames/geoname/name); with no place within the
radius (300 km unless given) the answer holds no geoname. A GeoNames status element comes when
lat or lng is missing or no number. Listens on 127.0.0.1 only.
Start: python3 stubs/geonames/geonames.py [port]   (default 8090; 0 takes a free port)
It prints its base address (http://127.0.0.1:<port>) as the first line on stdout."""
import csv, math, os, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlparse, parse_qs
from xml.sax.saxutils import escape

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "orte.csv"), encoding="utf-8") as f:
    ORTE = [(name, float(lat), float(lng)) for name, lat, lng in csv.reader(f)]


def km(lat1, lng1, lat2, lng2):
    # Grosskreisentfernung (Haversine) in km
    p1, p2 = math.radians(lat1), math.radians(lat2)
    a = math.sin((p2 - p1) / 2) ** 2 + math.cos(p1) * math.cos(p2) * math.sin(math.radians(lng2 - lng1) / 2) ** 2
    return 6371.0 * 2 * math.asin(math.sqrt(a))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        if url.path != "/findNearbyPlaceName":
            self.send_error(404)
            return
        q = parse_qs(url.query)
        try:
            lat, lng, radius = float(q["lat"][0]), float(q["lng"][0]), float(q.get("radius", ["300"])[0])
            weite, name = min((km(lat, lng, o[1], o[2]), o[0]) for o in ORTE)
            body = "<geoname><name>%s</name></geoname>" % escape(name) if weite <= radius else ""
        except (KeyError, ValueError):
            body = '<status message="invalid lat/lng" value="14"/>'
        data = ('<?xml version="1.0" encoding="UTF-8"?>\n<geonames>%s</geonames>\n' % body).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml;charset=UTF-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


server = HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8090), Handler)
print("http://127.0.0.1:%d" % server.server_port, flush=True)
server.serve_forever()
