#!/usr/bin/env python3
"""Stand-in ARC Solo unit (a script, not the device): serves over HTTP, behind Basic authentication, the JSON files
that AutoPilot's ARC Solo connection reads, shaped as the DataContract classes of ValreVex.RemoteControls.ArcSolo
(src/IO/ConfigJson.cs) read them, and applies the "Name=value" settings posted to Set.json (commands, Jet runs,
alarm clears, configuration).
Meter 1 ramps from 60 up past its high critical limit (90) every 2*ALARM_AFTER seconds: crossing the limit raises
a critical alarm and logs an event; falling back makes the alarm inactive. The other meters and the status inputs
change with time.

    python3 arcsolo_unit.py [--port 8080] [--user NAME:PASSWORD:PERMISSION ...] [--alarm-after 20] [--location NAME]

Port 0 takes a free port; the first line printed names it. Permission 1 is operator, 2 administrator.
"""
import argparse, base64, json, math, re, threading, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

N, MACROS = 16, 32


class Unit:
    def __init__(self, location, alarm_after):
        self.lock = threading.Lock()
        self.start = int(time.time())
        self.location, self.alarm_after = location, alarm_after
        self.config_time = self.alarm_time = self.event_time = self.start
        self.commands, self.jet = ["O"] * N, ["Stopped"] * MACROS
        self.alarms, self.events, self.settings = [], [{"DateTime": self.start, "Message": "Unit started"}], {}
        self.config = {
            "MetersCfg": [{"Label": "Meter %d" % (i + 1), "UnitsLabel": "%", "LowCriticalColor": "#FF0000",
                           "LowWarningColor": "#FFFF00", "NormalColor": "#00FF00", "HighWarningColor": "#FFFF00",
                           "HighCriticalColor": "#FF0000", "AlarmEnabled": i == 0, "AlarmDelayMs": 0,
                           "LowCriticalLimit": 10.0, "LowWarningLimit": 20.0, "HighWarningLimit": 80.0,
                           "HighCriticalLimit": 90.0, "Hysteresis": 2.0, "EmailList": 0, "PhoneList": 0,
                           "MeterType": 0, "Calibration": 1.0, "Hide": i >= 4, "Decimal": 1,
                           "Maximum": 120.0, "Minimum": 0.0} for i in range(N)],
            "StatusCfg": [{"Hide": i >= 4, "OnLabel": "Input %d on" % (i + 1), "OffLabel": "Input %d off" % (i + 1),
                           "OnColor": "#FF0000", "OffColor": "#00FF00", "AlarmDelayMs": "0", "AlarmWhen": 0,
                           "EmailList": 0, "PhoneList": 0, "Invert": False} for i in range(N)],
            "CommandsCfg": [{"Hide": i >= 4, "OnLabel": "Raise %d" % (i + 1), "OffLabel": "Lower %d" % (i + 1),
                             "OnColor": "#FF0000", "OffColor": "#00FF00", "Latched": True, "MomentaryTime": 0,
                             "Paired": 0} for i in range(N)],
            "Templates": [{"Name": "Alarm", "String": "%s alarm" % location}],
            "MacrosCfg": [{"Label": "Jet %d" % (i + 1), "RunCondition": 0, "RunConditionVars": 0,
                           "RunAtStartup": False} for i in range(MACROS)],
            "MacroLines": [[] for i in range(MACROS)]}

    def update(self):
        """Takes the readings now; meter 1 crossing its limits raises an alarm or makes it inactive."""
        now = time.time()
        t = now - self.start
        meters = [round(60 + 30 * (t % (2 * self.alarm_after)) / self.alarm_after, 1)]
        meters += [round(50 + 20 * math.sin(t / 7 + i), 1) for i in range(1, N)]
        status = [int(t / (10 + i)) % 2 == 1 for i in range(N)]
        cfg = self.config["MetersCfg"][0]
        active = [a for a in self.alarms if a["InactiveDateTimeUtc"] == 0]
        if cfg["AlarmEnabled"] and meters[0] > cfg["HighCriticalLimit"] and not active:
            message = "%s high critical" % cfg["Label"]
            self.alarms.append({"Id": len(self.alarms) + 1, "AlarmType": 0, "ActiveDateTimeUtc": int(now),
                                "InactiveDateTimeUtc": 0, "ClearedDateTimeUtc": 0, "Severity": 1, "Message": message})
            self.events.append({"DateTime": int(now), "Message": message + " alarm"})
            self.alarm_time = self.event_time = int(now)
        elif active and meters[0] < cfg["HighCriticalLimit"] - cfg["Hysteresis"]:
            active[0]["InactiveDateTimeUtc"] = self.alarm_time = int(now)
        return meters, status

    def get(self, name, user):
        meters, status = self.update()
        files = {
            "Auth.json": {"SerialNumber": "AS%07d" % (self.start % 10000000), "Auth": "", "Permission": user[1],
                          "Version": "1.0.40", "ArcadiaAuth": self.settings.get("ArcadiaAuth", ""),
                          "NocAuth": self.settings.get("NocAuth", "")},
            "Info.json": {"Location": self.location, "User": user[0], "DateTime": time.strftime("%Y-%m-%d %H:%M:%S"),
                          "WarpEnginePort": 0, "WarpEnginePasswordHash": 0},
            "Values.json": {"Meters": meters, "Status": status, "Commands": self.commands},
            "AutoPilot.json": {"Config": self.config_time, "AlarmTime": self.alarm_time, "EventTime": self.event_time,
                               "Maint": 0, "Meters": meters, "Status": status, "Commands": self.commands,
                               "Jet": [{"Name": m["Label"], "Status": s} for m, s in zip(self.config["MacrosCfg"], self.jet)]},
            "Config.json": self.config,
            "Alarms.json": {"Alarms": self.alarms},
            "Events.json": {"Events": self.events},
            "Muted.json": {"MeterMute": [0] * N, "StatusMute": [0] * N},
            "JetData.json": {"JetData": [""] * MACROS},
            "JetMessages.json": {"JetMessages": [[] for i in range(MACROS)]},
            "EmailConfig.json": {"EmailAddress": [{"Address": "ops@example.com"}], "EmailList": [{"List": "1"}]},
            "PhoneConfig.json": {"DialOutNumber": [{"DialOutNumber": "5550100"}], "DialOutList": [{"List": "1", "Repeat": False}]},
            "Templates.json": {"Templates": self.config["Templates"]}}
        return files.get(name)

    def set(self, body):
        """Applies one "Name=value" or "Name[i][Field]=value" setting."""
        name, _, value = body.partition("=")
        path = re.findall(r"[^\[\]]+", name)
        now = int(time.time())
        if path[0] == "Commands":
            self.commands[int(path[1])] = "R" if value == "true" else "L"
        elif path[0] == "Jet":
            self.jet[int(path[1])] = "Running" if value == "true" else "Stopped"
        elif path[0] in ("ClearAlarm", "ClearAlarms"):
            for alarm in self.alarms:
                if alarm["ClearedDateTimeUtc"] == 0 and (path[0] == "ClearAlarms" or alarm["Id"] == int(value)):
                    alarm["ClearedDateTimeUtc"] = self.alarm_time = now
        elif path[0] in self.config:
            item = self.config
            for key in path[:-1]:
                item = item[int(key) if isinstance(item, list) else key]
            key = int(path[-1]) if isinstance(item, list) else path[-1]
            if isinstance(item, list) and key >= len(item):
                item.extend([""] * (key + 1 - len(item)))
            old = item[key]
            item[key] = value.lower() == "true" if isinstance(old, bool) else type(old)(value) if old != "" else value
            self.config_time = now
        else:
            self.settings[name] = value


class Handler(BaseHTTPRequestHandler):
    def user(self):
        auth = self.headers.get("Authorization", "")
        if auth.startswith("Basic "):
            name, _, password = base64.b64decode(auth[6:]).decode().partition(":")
            if self.server.users.get(name, (None,))[0] == password:
                return name, self.server.users[name][1]
        self.send_response(401)
        self.send_header("WWW-Authenticate", 'Basic realm="ARC Solo"')
        self.send_header("Content-Length", "0")
        self.end_headers()

    def answer(self, code, data):
        body = json.dumps(data).encode()
        self.send_response(code)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        user = self.user()
        if user:
            with self.server.unit.lock:
                data = self.server.unit.get(self.path.lstrip("/"), user)
            self.answer(200 if data is not None else 404, data or {})

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode()
        user = self.user()
        if user and self.path.lstrip("/") == "Set.json":
            try:
                with self.server.unit.lock:
                    self.server.unit.set(body)
                self.answer(200, {})
            except (ValueError, IndexError, KeyError, TypeError):
                self.answer(400, {})
        elif user:
            self.answer(404, {})

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=8080)
    parser.add_argument("--user", action="append", default=[])
    parser.add_argument("--alarm-after", type=float, default=20)
    parser.add_argument("--location", default="Pump Station 4")
    args = parser.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.users = {u.split(":")[0]: (u.split(":")[1], int(u.split(":")[2])) for u in args.user or ["admin:admin:2"]}
    server.unit = Unit(args.location, args.alarm_after)
    print("ARC Solo stand-in listening on 127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()
