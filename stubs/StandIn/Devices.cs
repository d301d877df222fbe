// StandIn: a stand-in for the devices and services DashRunner talks to, which cannot be had here.
// This file holds their in-memory state (Hue users and Nest tokens optionally kept in a file)
// and answers requests by path (the host is ignored):
// Hue bridge (/api), WeMo switch (/setup.xml, /upnp/control/basicevent1), Blue Iris (/json),
// IFTTT Maker (/trigger/...), Nest (/oauth2/access_token, /structures, /devices/thermostats),
// updates (/releasenotes.txt, /drupdate.zip); any other path is echoed back.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    /// <summary>One IFTTT Maker trigger as received.</summary>
    public class IftttTrigger
    {
        public string Event;
        public string Key;
        public JObject Values;   // the JSON body (value1..value3), empty when none was sent
    }

    /// <summary>State of all stand-in devices. Read it under lock (this) from tests.</summary>
    public class Devices
    {
        readonly Options options;
        readonly Random random = new Random();

        // Hue bridge
        public readonly HashSet<string> HueUsers = new HashSet<string>();
        public readonly JObject HueLights = JObject.Parse(@"{
            ""1"": {""name"":""Hall lamp"",""type"":""Extended color light"",""state"":{""on"":false,""bri"":254,""xy"":[0.4573,0.41],""reachable"":true}},
            ""2"": {""name"":""Desk lamp"",""type"":""Extended color light"",""state"":{""on"":false,""bri"":254,""xy"":[0.4573,0.41],""reachable"":true}},
            ""3"": {""name"":""Porch light"",""type"":""Dimmable light"",""state"":{""on"":true,""bri"":128,""reachable"":true}}}");
        public readonly JObject HueGroups = JObject.Parse(@"{
            ""1"": {""name"":""Living room"",""type"":""Room"",""lights"":[""1"",""2""],""action"":{""on"":false,""bri"":254,""xy"":[0.4573,0.41]}},
            ""2"": {""name"":""Outside"",""type"":""Room"",""lights"":[""3""],""action"":{""on"":true,""bri"":128}}}");
        public readonly JObject HueScenes = JObject.Parse(@"{
            ""abc123"": {""name"":""Relax"",""lights"":[""1"",""2""]},
            ""def456"": {""name"":""Bright"",""lights"":[""1"",""2"",""3""]}}");
        /// <summary>Last scene recalled through each group's action, by group id.</summary>
        public readonly Dictionary<string, string> HueGroupScenes = new Dictionary<string, string>();

        // WeMo switch
        public string WemoName = "Coffee Maker";
        public string WemoBinaryState = "0";

        // Blue Iris
        public readonly Dictionary<string, bool> BiSessions = new Dictionary<string, bool>();   // session -> logged in
        public readonly List<string> BiProfiles = new List<string> { "Inactive", "Home", "Away", "Night" };
        public readonly List<string> BiSchedules = new List<string> { "Default", "Weekend" };
        public readonly List<string[]> BiCameras = new List<string[]> {
            new[] { "+All cameras", "index" }, new[] { "Front Door", "front" }, new[] { "Back Yard", "back" }, new[] { "Garage", "garage" } };
        public int BiProfile = 1;
        public string BiSchedule = "Default";
        public readonly List<string> BiTriggers = new List<string>();

        // IFTTT Maker
        public readonly List<IftttTrigger> IftttTriggers = new List<IftttTrigger>();

        // Nest
        public readonly HashSet<string> NestTokens = new HashSet<string>();
        public readonly JObject NestStructures = JObject.Parse(@"{""s1"":{""name"":""Home"",""away"":""home"",""thermostats"":[""t1""]}}");
        public readonly JObject NestThermostats = JObject.Parse(@"{""t1"":{""name"":""Hallway"",""humidity"":45,""ambient_temperature_f"":70,
            ""target_temperature_f"":72,""target_temperature_low_f"":68,""target_temperature_high_f"":75,""hvac_state"":""off"",""hvac_mode"":""heat-cool""}}");

        public const string ReleaseNotes = "Version 1.991231.2359\r\n\r\nStand-in release notes.\r\n- Newer than any local build.\r\n- Served by stubs/StandIn.\r\n";

        public Devices(Options options)
        {
            this.options = options;
            if (options.KeepFile != null && File.Exists(options.KeepFile))
            {
                JObject kept = JObject.Parse(File.ReadAllText(options.KeepFile));
                HueUsers.UnionWith(kept["hue"].Values<string>());
                NestTokens.UnionWith(kept["nest"].Values<string>());
            }
        }

        /// <summary>Writes the Hue users and Nest tokens to Options.KeepFile, when one is set.</summary>
        void Keep()
        {
            if (options.KeepFile != null)
                File.WriteAllText(options.KeepFile, new JObject { ["hue"] = new JArray(HueUsers), ["nest"] = new JArray(NestTokens) }.ToString());
        }

        public Response Handle(Request req)
        {
            string p = req.Path;
            lock (this)
            {
                if (p == "/api" || p.StartsWith("/api/"))
                    return Hue(req);
                if (p == "/setup.xml" && req.Method == "GET")
                    return WemoSetup();
                if (p == "/upnp/control/basicevent1" && req.Method == "POST")
                    return WemoControl(req);
                if (p == "/json" && req.Method == "POST")
                    return BlueIris(req);
                if (p.StartsWith("/trigger/"))
                    return Ifttt(req);
                if (p == "/oauth2/access_token")
                    return NestToken(req);
                if (p.StartsWith("/structures") || p.StartsWith("/devices/thermostats"))
                    return Nest(req);
                if (p == "/releasenotes.txt" && req.Method == "GET")
                    return Response.Text(200, "text/plain", ReleaseNotes);
                if (p == "/drupdate.zip" && req.Method == "GET")
                    return UpdateZip();
            }
            // REST echo
            string query = req.Query.Length > 0 ? "?" + req.Query : "";
            return Response.Text(200, req.Header("Content-Type") ?? "text/plain", req.Method + " " + req.Path + query + "\n" + req.Body);
        }

        string RandomHex(int bytes)
        {
            byte[] b = new byte[bytes];
            random.NextBytes(b);
            return BitConverter.ToString(b).Replace("-", "").ToLowerInvariant();
        }

        static Response Json(int status, JToken token)
        {
            return Response.Text(status, "application/json", token.ToString(Formatting.None));
        }

        static JObject ParseObject(string body)
        {
            try { return JObject.Parse(body); }
            catch (JsonException) { return null; }
        }

        // ---------------- Hue bridge ----------------

        static Response HueError(int type, string address, string description)
        {
            return Json(200, new JArray(new JObject { ["error"] = new JObject { ["type"] = type, ["address"] = address, ["description"] = description } }));
        }

        Response Hue(Request req)
        {
            string[] seg = req.Path.Trim('/').Split('/');   // "api", user, resource, id, sub
            if (seg.Length == 1)
            {
                if (req.Method != "POST")
                    return HueError(4, "/", "method, " + req.Method + ", not available for resource, /");
                JObject body = ParseObject(req.Body);
                if (body == null || body["devicetype"] == null)
                    return HueError(5, "/", "invalid/missing parameters in body");
                // Any POST to /api that carries a devicetype gets a new user at once, unlike a
                // real Hue bridge, which answers error 101 until its link button has been pressed.
                string user = RandomHex(16);
                HueUsers.Add(user);
                Keep();
                return Json(200, new JArray(new JObject { ["success"] = new JObject { ["username"] = user } }));
            }
            string address = "/" + string.Join("/", seg.Skip(2));
            if (!HueUsers.Contains(seg[1]))
                return HueError(1, address, "unauthorized user");
            if (seg.Length < 3)
                return HueError(3, address, "resource, " + address + ", not available");

            string resource = seg[2];
            // Only lights, groups and scenes are served here, unlike a real Hue bridge, which also
            // serves resources such as config, sensors and schedules.
            JObject list = resource == "lights" ? HueLights : resource == "groups" ? HueGroups : resource == "scenes" ? HueScenes : null;
            if (list == null)
                return HueError(3, address, "resource, " + address + ", not available");

            if (seg.Length == 3 && req.Method == "GET")
            {
                var all = new JObject();
                foreach (JProperty item in list.Properties())
                    all[item.Name] = resource == "groups" ? GroupView(item.Name) : item.Value.DeepClone();
                return Json(200, all);
            }

            string id = seg.Length > 3 ? seg[3] : "";
            bool isAllGroup = resource == "groups" && id == "0";
            if (list[id] == null && !isAllGroup)
                return HueError(3, address, "resource, " + address + ", not available");

            if (seg.Length == 4 && req.Method == "GET")
                return Json(200, resource == "groups" ? GroupView(id) : list[id].DeepClone());

            if (seg.Length == 5 && req.Method == "PUT" && ((resource == "lights" && seg[4] == "state") || (resource == "groups" && seg[4] == "action")))
            {
                JObject body = ParseObject(req.Body);
                if (body == null)
                    return HueError(2, address, "body contains invalid json");
                var result = new JArray();
                List<string> lightIds = resource == "lights" ? new List<string> { id } : GroupLights(id);
                string scene = (string)body["scene"];
                if (scene != null)
                {
                    if (HueScenes[scene] == null)
                        return HueError(7, address + "/scene", "invalid value, " + scene + ", for parameter, scene");
                    HueGroupScenes[id] = scene;
                    // A scene recall here only turns the scene's lights on, unlike a real Hue
                    // bridge, which applies each light's stored state, brightness and colour
                    // included.
                    foreach (JToken l in HueScenes[scene]["lights"])
                        SetLight((string)l, "on", true);
                    result.Add(new JObject { ["success"] = new JObject { [address + "/scene"] = scene } });
                }
                foreach (JProperty field in body.Properties())
                {
                    if (field.Name == "scene")
                        continue;
                    // Only on, bri and xy are taken here, unlike a real Hue bridge, which also
                    // accepts fields such as hue, sat, ct and transitiontime; any of those gets an
                    // error entry here.
                    if (field.Name != "on" && field.Name != "bri" && field.Name != "xy")
                    {
                        result.Add(new JObject { ["error"] = new JObject { ["type"] = 6, ["address"] = address + "/" + field.Name, ["description"] = "parameter, " + field.Name + ", not available" } });
                        continue;
                    }
                    foreach (string lightId in lightIds)
                        SetLight(lightId, field.Name, field.Value);
                    if (resource == "groups" && !isAllGroup)
                        HueGroups[id]["action"][field.Name] = field.Value.DeepClone();
                    result.Add(new JObject { ["success"] = new JObject { [address + "/" + field.Name] = field.Value.DeepClone() } });
                }
                return Json(200, result);
            }
            return HueError(4, address, "method, " + req.Method + ", not available for resource, " + address);
        }

        void SetLight(string lightId, string field, JToken value)
        {
            JToken light = HueLights[lightId];
            if (light != null)
                light["state"][field] = value.DeepClone();
        }

        List<string> GroupLights(string groupId)
        {
            if (groupId == "0")
                return HueLights.Properties().Select(p => p.Name).ToList();
            return HueGroups[groupId]["lights"].Select(t => (string)t).ToList();
        }

        JObject GroupView(string groupId)
        {
            List<string> ids = GroupLights(groupId);
            var ons = ids.Where(i => HueLights[i] != null).Select(i => (bool)HueLights[i]["state"]["on"]).ToList();
            JObject g = groupId == "0"
                ? new JObject { ["name"] = "Group 0", ["type"] = "LightGroup", ["lights"] = new JArray(ids), ["action"] = new JObject() }
                : (JObject)HueGroups[groupId].DeepClone();
            g["state"] = new JObject { ["all_on"] = ons.Count > 0 && ons.All(o => o), ["any_on"] = ons.Any(o => o) };
            string scene;
            if (HueGroupScenes.TryGetValue(groupId, out scene))
                g["lastscene"] = scene;
            return g;
        }

        // ---------------- WeMo switch ----------------

        Response WemoSetup()
        {
            string xml = "<?xml version=\"1.0\"?>\n<root xmlns=\"urn:Belkin:device-1-0\">\n"
                + "<specVersion><major>1</major><minor>0</minor></specVersion>\n<device>\n"
                + "<deviceType>urn:Belkin:device:controllee:1</deviceType>\n"
                + "<friendlyName>" + System.Security.SecurityElement.Escape(WemoName) + "</friendlyName>\n"
                + "<manufacturer>Belkin International Inc.</manufacturer>\n"
                + "<modelDescription>Belkin Plugin Socket 1.0</modelDescription>\n"
                + "<modelName>Socket</modelName>\n"
                + "<serialNumber>221517K0100001</serialNumber>\n"
                + "<binaryState>" + WemoBinaryState + "</binaryState>\n"
                + "<serviceList><service><serviceType>urn:Belkin:service:basicevent:1</serviceType>"
                + "<controlURL>/upnp/control/basicevent1</controlURL></service></serviceList>\n"
                + "</device>\n</root>\n";
            return Response.Text(200, "text/xml", xml);
        }

        Response WemoControl(Request req)
        {
            Match m = Regex.Match(req.Body, "<BinaryState>([^<]*)</BinaryState>");
            string value = m.Success ? m.Groups[1].Value.Trim() : null;
            if (!(req.Body.Contains("SetBinaryState") && (value == "0" || value == "1")))
            {
                string fault = "<?xml version=\"1.0\"?><s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault>"
                    + "<faultcode>s:Client</faultcode><faultstring>UPnPError</faultstring><detail><UPnPError xmlns=\"urn:schemas-upnp-org:control-1-0\">"
                    + "<errorCode>402</errorCode><errorDescription>Invalid Args</errorDescription></UPnPError></detail></s:Fault></s:Body></s:Envelope>";
                return Response.Text(500, "text/xml; charset=\"utf-8\"", fault);
            }
            WemoBinaryState = value;
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\" s:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">"
                + "<s:Body><u:SetBinaryStateResponse xmlns:u=\"urn:Belkin:service:basicevent:1\"><BinaryState>" + value + "</BinaryState>"
                + "</u:SetBinaryStateResponse></s:Body></s:Envelope>";
            return Response.Text(200, "text/xml; charset=\"utf-8\"", xml);
        }

        // ---------------- Blue Iris ----------------

        static Response BiFail(string session)
        {
            var o = new JObject { ["result"] = "fail" };
            if (session != null)
                o["session"] = session;
            return Json(200, o);
        }

        static Response BiOk(string session, JToken data)
        {
            var o = new JObject { ["result"] = "success" };
            if (session != null)
                o["session"] = session;
            if (data != null)
                o["data"] = data;
            return Json(200, o);
        }

        Response BlueIris(Request req)
        {
            JObject body = ParseObject(req.Body);
            if (body == null)
                return BiFail(null);
            string cmd = (string)body["cmd"];
            string session = (string)body["session"];

            if (cmd == "login")
            {
                if (session == null || !BiSessions.ContainsKey(session))
                {
                    string s = RandomHex(16);
                    BiSessions[s] = false;
                    return BiFail(s);
                }
                string expected;
                using (MD5 md5 = MD5.Create())
                    expected = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(options.BlueIrisUser + ":" + session + ":" + options.BlueIrisPassword))).Replace("-", "");
                if (!string.Equals(expected, (string)body["response"], StringComparison.OrdinalIgnoreCase))
                    return BiFail(session);
                BiSessions[session] = true;
                var data = new JObject
                {
                    ["system name"] = "StandIn BI",
                    ["version"] = "4.8.6.3",
                    ["admin"] = true,
                    ["profiles"] = new JArray(BiProfiles),
                    ["schedules"] = new JArray(BiSchedules)
                };
                return BiOk(session, data);
            }

            bool loggedIn;
            if (session == null || !BiSessions.TryGetValue(session, out loggedIn) || !loggedIn)
                return BiFail(null);

            if (cmd == "camlist")
                return BiOk(null, new JArray(BiCameras.Select(c => new JObject { ["optionDisplay"] = c[0], ["optionValue"] = c[1] })));

            if (cmd == "status")
            {
                JToken profile = body["profile"];
                if (profile != null)
                {
                    int n;
                    if (!int.TryParse(profile.ToString(), out n) || n < 0 || n >= BiProfiles.Count)
                        return BiFail(null);
                    BiProfile = n;
                }
                JToken schedule = body["schedule"];
                if (schedule != null)
                {
                    if (!BiSchedules.Contains(schedule.ToString()))
                        return BiFail(null);
                    BiSchedule = schedule.ToString();
                }
                return BiOk(null, new JObject { ["profile"] = BiProfile, ["schedule"] = BiSchedule });
            }

            if (cmd == "trigger")
            {
                string camera = (string)body["camera"];
                if (camera == null || !BiCameras.Any(c => c[1] == camera && !c[0].StartsWith("+")))
                    return BiFail(null);
                BiTriggers.Add(camera);
                return BiOk(null, null);
            }
            return BiFail(null);
        }

        // ---------------- IFTTT Maker ----------------

        Response Ifttt(Request req)
        {
            // /trigger/<event>/with/key/<key>
            string[] seg = req.Path.Trim('/').Split('/');
            // The key is only checked for being non-empty and is recorded as sent, unlike the real
            // Maker service, which rejects a key it does not know.
            if (seg.Length != 5 || seg[2] != "with" || seg[3] != "key" || seg[1].Length == 0 || seg[4].Length == 0)
                return Response.Text(404, "text/plain", "Not found");
            JObject values = req.BodyBytes.Length == 0 ? new JObject() : ParseObject(req.Body);
            if (values == null)
                return Response.Text(400, "text/plain", "Bad JSON body");
            string ev = Uri.UnescapeDataString(seg[1]);
            IftttTriggers.Add(new IftttTrigger { Event = ev, Key = Uri.UnescapeDataString(seg[4]), Values = values });
            return Response.Text(200, "text/plain", "Congratulations! You've fired the " + ev + " event");
        }

        // ---------------- Nest ----------------

        Response NestToken(Request req)
        {
            // A token is issued for any code and client_id, and client_secret is never checked,
            // unlike the real Nest token endpoint, which checks the code and the client
            // credentials.
            if (req.Method != "POST" || req.QueryValue("grant_type") != "authorization_code"
                || string.IsNullOrEmpty(req.QueryValue("code")) || string.IsNullOrEmpty(req.QueryValue("client_id")))
                return Json(400, new JObject { ["error"] = "invalid_request" });
            string token = "c." + RandomHex(24);
            NestTokens.Add(token);
            Keep();
            return Json(200, new JObject { ["access_token"] = token, ["expires_in"] = 315360000 });
        }

        Response Nest(Request req)
        {
            string auth = req.QueryValue("auth");
            if (auth == null || !NestTokens.Contains(auth))
                return Json(401, new JObject { ["error"] = "unauthorized" });

            string[] seg = req.Path.Trim('/').Split('/');
            JObject collection = seg[0] == "structures" ? NestStructures : NestThermostats;
            int idIndex = seg[0] == "structures" ? 1 : 2;
            if (seg[0] == "devices" && (seg.Length < 2 || seg[1] != "thermostats"))
                return Json(404, new JObject { ["error"] = "not found" });

            if (seg.Length <= idIndex)
            {
                if (req.Method != "GET")
                    return Json(400, new JObject { ["error"] = "invalid request" });
                return Json(200, collection);
            }
            JObject item = collection[seg[idIndex]] as JObject;
            if (item == null || seg.Length > idIndex + 1)
                return Json(404, new JObject { ["error"] = "not found" });

            if (req.Method == "GET")
                return Json(200, item);
            if (req.Method == "PUT")
            {
                JObject body = ParseObject(req.Body);
                if (body == null)
                    return Json(400, new JObject { ["error"] = "Invalid content sent" });
                // Every field in the body is written, read-only ones such as ambient_temperature_f
                // included, unlike the real Nest API, which refuses writes to read-only fields.
                foreach (JProperty field in body.Properties())
                    item[field.Name] = field.Value.DeepClone();
                return Json(200, body);
            }
            return Json(400, new JObject { ["error"] = "invalid request" });
        }

        // ---------------- Updates ----------------

        Response UpdateZip()
        {
            if (string.IsNullOrEmpty(options.UpdateDir) || !Directory.Exists(options.UpdateDir))
                return Response.Text(404, "text/plain", "no update folder given");
            string tmp = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N") + ".zip");
            try
            {
                ZipFile.CreateFromDirectory(options.UpdateDir, tmp);
                return new Response { Status = 200, ContentType = "application/zip", Body = File.ReadAllBytes(tmp) };
            }
            finally
            {
                File.Delete(tmp);
            }
        }
    }
}
