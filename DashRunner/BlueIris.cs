using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;

namespace DashRunner
{
    public class BlueIris
    {
        // properties
        public string ipAndPort { get; set; }
        public string userName { get; set; }
        public string password { get; set; }
        public string sessionId { get; set; }
        public string systemName { get; set; }
        public string version { get; set; }

        // lists
        public List<string> profiles = new List<string>();
        public List<string> schedules = new List<string>();
        public List<string> cameras = new List<string>();

        // constructor
        public BlueIris()
        {
            // Start as empty strings because the methods test Length; a null set later through a
            // property would throw there.
            ipAndPort = "";
            userName = "";
            password = "";
            sessionId = "";
            systemName = "";
            version = "";

            profiles = new List<string>();
            schedules = new List<string>();
            cameras = new List<string>();
        }

        #region private methods
        /// <summary>
        /// Clears sessionId first, so an early return or a reply without data leaves it empty,
        /// which Login treats as failure. Network and parse exceptions are not caught here; Login
        /// catches them.
        /// </summary>
        private void GetBlueIrisSessionId()
        {
            sessionId = "";

            if (ipAndPort.Length == 0)
                return;
            if (!SysProc.PingHost(ipAndPort, 0, 2000))
                return;

            var httpRequest = (HttpWebRequest)WebRequest.Create(string.Format("http://{0}/json", ipAndPort));
            httpRequest.Timeout = 3000;
            httpRequest.ContentType = "application/json";
            httpRequest.Method = "POST";

            using (StreamWriter streamWriter = new StreamWriter(httpRequest.GetRequestStream()))
            {
                // This first login carries no credentials; it only asks the server for a session
                // value.
                streamWriter.Write("{\"cmd\":\"login\"}");
                streamWriter.Flush();
                streamWriter.Close();
            }

            HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
            string response = "";
            using (StreamReader streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                response = streamReader.ReadToEnd();
            }

            dynamic data = JsonConvert.DeserializeObject(response);
            if (data == null)
                return;

            sessionId = data.session;
        }
        #endregion // private methods

        /// <summary>
        /// Builds the JSON by string concatenation, e.g. cmdType "trigger", function "camera",
        /// value "cam1" gives {"cmd":"trigger","camera":"cam1","session":"abc"}. For any other
        /// cmdType the value is not quoted, so "profile" with "1" gives "profile":1, and the caller
        /// must pass a valid JSON literal. Any exception returns false.
        /// </summary>
        public bool Command(string cmdType, string function, string value, bool verbose)
        {
            if (ipAndPort.Length == 0 || sessionId.Length == 0)
                return false;

            var httpRequest = (HttpWebRequest)WebRequest.Create(string.Format("http://{0}/json", ipAndPort));
            httpRequest.Timeout = 3000;
            httpRequest.ContentType = "application/json";
            httpRequest.Method = "POST";

            try
            {
                using (StreamWriter streamWriter = new StreamWriter(httpRequest.GetRequestStream()))
                {
                    var json = new StringBuilder();
                    json.Append("{\"cmd\":\"");
                    json.Append(cmdType);
                    json.Append("\"");
                    // With an empty function only cmd and session are sent.
                    if (function.Length > 0)
                    {
                        json.Append(",\"");
                        json.Append(function);
                        json.Append("\":");
                        if (cmdType == "trigger")
                            json.Append("\"");
                        json.Append(value);
                        if (cmdType == "trigger")
                            json.Append("\"");
                    }
                    json.Append(",\"session\":\"");
                    json.Append(sessionId);
                    json.Append("\"}");

                    streamWriter.Write(json.ToString());
                    streamWriter.Flush();
                    streamWriter.Close();
                }

                var httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                var response = "";
                using (StreamReader streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    response = streamReader.ReadToEnd();
                }

                dynamic data = JsonConvert.DeserializeObject(response);
                if (data == null)
                    return false;

                // The reply's data holds objects with optionDisplay and optionValue. Entries whose
                // display starts with "+" and the values "index" and "@index" are skipped; every
                // other optionValue is kept as a camera.
                if (cmdType == "camlist")
                {
                    string tmp = data.data.ToString();
                    dynamic camLists = JsonConvert.DeserializeObject(tmp);
                    var optionsArray = (JArray)camLists;
                    this.cameras.Clear();
                    for (int i = 0; i < optionsArray.Count; i++)
                    {
                        // Reuses data for each element, so the outer reply object is no longer
                        // reachable after this loop.
                        data = JsonConvert.DeserializeObject(optionsArray[i].ToString());
                        var optionDisplay = (string)data.optionDisplay;
                        var optionValue = (string)data.optionValue;
                        if (!optionDisplay.StartsWith("+") && optionValue != "index" && optionValue != "@index")
                            this.cameras.Add(optionValue);
                    }
                }

                // Success is a plain substring test on the raw reply text, not a check of a parsed
                // field.
                return response.Contains("success");
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when no address is set, when fetching the session throws, or when no
        /// session came back. Exceptions from the second request are not caught here and reach the
        /// caller.
        /// </summary>
        public bool Login()
        {
            if (ipAndPort.Length == 0)
                return false;

            try
            {
                GetBlueIrisSessionId();
            }
            catch
            {
                return false;
            }

            if (sessionId.Length == 0)
                return false;

            var httpRequest = (HttpWebRequest)WebRequest.Create(string.Format("http://{0}/json", ipAndPort));
            httpRequest.Timeout = 3000;
            httpRequest.ContentType = "application/json";
            httpRequest.Method = "POST";
            // The stored password is Base64 text and is decoded before hashing. Example: user
            // "admin", session "abc", decoded password "pw" hashes the string "admin:abc:pw".
            string tmp = string.Format("{0}:{1}:{2}", this.userName, this.sessionId, SysProc.DecodeFrom64(this.password));
            // Dashes are stripped from the hash text before it is sent as the response.
            var hashPassword = SysProc.GetMD5Hash(tmp).Replace("-", "");

            using (var streamWriter = new StreamWriter(httpRequest.GetRequestStream()))
            {
                var json = new StringBuilder();
                json.Append("{\"cmd\":\"login\",\"session\":\"");
                json.Append(sessionId);
                json.Append("\",\"response\":\"");
                json.Append(hashPassword);
                json.Append("\"}");

                streamWriter.Write(json.ToString());
                streamWriter.Flush();
                streamWriter.Close();
            }

            var httpResponse = (HttpWebResponse)httpRequest.GetResponse();
            var response = "";
            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                response = streamReader.ReadToEnd();
            }

            dynamic data = JsonConvert.DeserializeObject(response);

            if (response.Contains("success"))
            {
                tmp = data.data.ToString();
                // The reply uses the key "system name" with a space; renaming it to "systemname"
                // lets the dynamic member access below read it. The replace acts on the whole
                // text, so any value containing that phrase changes too.
                data = JsonConvert.DeserializeObject(tmp.Replace("system name", "systemname"));
                this.systemName = data.systemname;
                this.version = data.version;

                this.profiles.Clear();
                this.schedules.Clear();

                // Casts assume profiles and schedules are arrays of strings; other shapes throw to
                // the caller.
                JArray jsonArray = (JArray)data.profiles;
                foreach (var token in jsonArray.ToArray())
                {
                    this.profiles.Add((string)token);
                }

                jsonArray = (JArray)data.schedules;

                foreach (var token in jsonArray.ToArray())
                {
                    this.schedules.Add((string)token);
                }

                return true;

            }
            // On a rejected login the lists and names keep their earlier values, and sessionId
            // keeps the value from the first step.
            return false;
        }
    }
}
