/*
 * Talks to a Hue bridge's HTTP API, building each URL from the bridge address and user key stored
 * on the object. GetHueState reads one light or group and reduces it to "On", "Off" or an empty
 * string. HueCommand writes a JSON body by hand and PUTs it, and it calls GetHueState first when
 * asked to toggle. BuildHueItemLists fetches lights, groups or scenes and refills the matching
 * public list, skipping repeated ids. The credentials and lists are shared public state: callers
 * set the address and user before any call, then read the lists after a build.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace DashRunner
{
    public class HueBridge
    {
        /// <summary>
        /// The field initializers below already create the lists; the constructor assigns fresh
        /// ones again, so each instance starts with four empty lists and empty credentials.
        /// </summary>
        public HueBridge()
        {
            hueUser = "";
            hueBridgeIp = "";
            colors = new List<HueColor>();
            lights = new List<HueItem>();
            groups = new List<HueItem>();
            scenes = new List<HueItem>();
        }

        public string hueUser { get; set; }
        public string hueBridgeIp { get; set; }
        public List<HueColor> colors = new List<HueColor>();
        public List<HueItem> lights = new List<HueItem>();
        public List<HueItem> groups = new List<HueItem>();
        public List<HueItem> scenes = new List<HueItem>();

        public string GetHueURL()
        {
            return string.Format("http://{0}/api/{1}/", hueBridgeIp, hueUser);
        }

        /// <summary>
        /// Only "Light" and "Group" add a path, so any other hueType requests the bare base URL.
        /// The result is "" when the reply is null, has no state, or mentions "error".
        /// </summary>
        public string GetHueState(DashAction da)
        {
            string responseFromServer = "";
            using (WebClient wc = new WebClient())
            {
                StringBuilder sURL = new StringBuilder();
                sURL.Append(GetHueURL());
                if (da.hueType == "Light")
                {
                    sURL.Append(string.Format("lights/{0}", da.hueItemId));
                }
                if (da.hueType == "Group")
                {
                    sURL.Append(string.Format("groups/{0}", da.hueItemId));
                }

                responseFromServer = wc.DownloadString(sURL.ToString());
            }

            dynamic jsonResponse = JsonConvert.DeserializeObject(responseFromServer);
            // This is a substring test over the whole JSON text, so "error" appearing anywhere,
            // even inside a name, makes the method return "".
            if (jsonResponse == null || jsonResponse.ToString().Contains("error"))
            {
                return "";
            }
            else
            {
                dynamic jsonState = jsonResponse.state;
                if (jsonState == null || jsonState.ToString().Contains("error"))
                {
                    return "";
                }
                else
                {
                    // the above jsonResponse.state is different for lights and groups so check for State
                    if (da.hueType == "Group")
                    {
                        // Groups report all_on under state, so a group with only some of its
                        // lights on counts as "Off".
                        if (!(bool)jsonResponse.state.all_on) return "Off";

                        return "On";
                    }
                    else
                    {
                        if (!(bool)jsonResponse.state.on) return "Off";

                        return "On";
                    }
                }
            }


        }

        /// <summary>
        /// The request body always carries "on". A scene goes to group 0's action URL with its id
        /// in the "scene" field. Errors from the request or the response propagate to the caller.
        /// </summary>
        public void HueCommand(DashAction da)
        {

            StringBuilder sURL = new StringBuilder();
            sURL.Append(GetHueURL());
            if (da.hueType == "Light")
            {
                sURL.Append(string.Format("lights/{0}/state", da.hueItemId));
            }
            if (da.hueType == "Group")
            {
                sURL.Append(string.Format("groups/{0}/action", da.hueItemId));
            }
            // A scene is recalled through group 0's action URL with the scene id in the "scene"
            // field of the body.
            if (da.hueType == "Scene")
            {
                sURL.Append("groups/0/action");
            }

            var httpWebRequest = (HttpWebRequest)WebRequest.Create(sURL.ToString());
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Method = "PUT";

            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                StringBuilder dataString = new StringBuilder();
                dataString.Append("{");
                // A toggle costs an extra GET. A reply of "On" sends off, while "Off" or "" sends
                // on. Every hueState other than "Toggle" and "Off", including "Set Color", turns
                // the item on.
                if (da.hueState == "Toggle")
                {
                    if (GetHueState(da) == "On")
                    {
                        dataString.Append("\"on\":false,");
                    }
                    else
                    {
                        dataString.Append("\"on\":true,");
                    }
                }
                else if (da.hueState == "Off")
                {
                    dataString.Append("\"on\":false,");
                }
                else
                {
                    dataString.Append("\"on\":true,");
                }

                if (da.hueType == "Scene")
                {
                    dataString.Append(string.Format("\"scene\": \"{0}\",", da.hueItemId));
                }
                else if (da.hueState == "Set Color")
                {
                    dataString.Append("\"bri\":");
                    dataString.Append(da.hueBrightness.ToString());
                    dataString.Append(",");
                    dataString.Append("\"xy\":");
                    dataString.Append(da.hueGamut);
                    dataString.Append(",");
                }
                dataString.Append("}");

                // Every field is written with a trailing comma, and this replacement drops the
                // last one before the closing brace, so "true,}" becomes "true}".
                streamWriter.Write(dataString.ToString().Replace(",}", "}"));
                streamWriter.Flush();
                streamWriter.Close();
            }

            // GetResponse is what sends the PUT. The response body is read to its end and then
            // discarded.
            var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                streamReader.ReadToEnd();
            }
        }

        /// <summary>
        /// On success this returns the body decoded as UTF-8. On a WebException it reads any error
        /// body, throws it away, and rethrows, so callers still see the exception.
        /// </summary>
        private string HueGetJson(string url)
        {
            // Prep web request
            var wcRequest = (HttpWebRequest)WebRequest.Create(url);
            try
            {
                // Get Response
                var wcResponse = wcRequest.GetResponse();
                using (var responseStream = wcResponse.GetResponseStream())
                {
                    var responseReader = new StreamReader(responseStream, Encoding.UTF8);
                    return responseReader.ReadToEnd();
                }
            }
            catch (WebException err)
            {
                // Get error response
                var wcError = err.Response;
                if (wcError != null)
                {
                    using (var responseStream = wcError.GetResponseStream())
                    {
                        var responseReader = new StreamReader(responseStream, Encoding.GetEncoding("utf-8"));
                        responseReader.ReadToEnd();
                    }
                }
                throw;
            }
        }


        public void BuildHueItemLists(string itemType)
        {
            // Only the list named by itemType is cleared. An unknown type clears nothing, but its
            // path is still requested.
            switch (itemType)
            {
                case "lights":
                    lights.Clear();
                    break;
                case "groups":
                    groups.Clear();
                    break;
                case "scenes":
                    scenes.Clear();
                    break;
                default:
                    break;
            }
            string responseFromServer = HueGetJson(GetHueURL() + itemType);
            // When the reply mentions "error", the method returns with the list already cleared
            // and without adding the "(All)" entry.
            if (responseFromServer.Contains("error"))
            {
                return;
            }

            dynamic jsonResponse = JsonConvert.DeserializeObject(responseFromServer);
            // The bridge answers with one object whose property names are the item ids. Each
            // item's display name is taken from the "name" field of its value.
            foreach (JProperty i in jsonResponse.Properties())
            {
                HueItem hi;
                if (itemType == "scenes")
                {
                    hi = new HueItem(itemType, i.Name, SysProc.GetJsonValue(i.Value.ToString(), "name"));
                }
                else
                {
                    hi = new HueItem(itemType, i.Name, SysProc.GetJsonValue(i.Value.ToString(), "name"));
                }

                switch (itemType)
                {
                    case "lights":
                        // An id that is already in the list is skipped, so repeated ids keep only
                        // their first entry.
                        if (lights.FirstOrDefault(h => h.id == hi.id) != null)
                        {
                            // Exists, do not include
                            continue;
                        }
                        lights.Add(hi);
                        break;
                    case "groups":
                        if (groups.FirstOrDefault(h => h.id == hi.id) != null)
                        {
                            // Exists, do not include
                            continue;
                        }
                        groups.Add(hi);
                        break;
                    case "scenes":
                        if (scenes.FirstOrDefault(h => h.id == hi.id) == null)
                        {
                            scenes.Add(hi);
                        }
                        break;
                    default:
                        break;
                }

            }
            // The "(All)" entry with id "0" goes last. Its type is "Light" or "Group", which
            // HueCommand matches, while fetched items keep the lowercase itemType.
            if (itemType == "lights")
            {
                lights.Add(new HueItem("Light", "0", "(All)"));
            }
            if (itemType == "groups")
            {
                groups.Add(new HueItem("Group", "0", "(All)"));
            }

        }
    }
}
