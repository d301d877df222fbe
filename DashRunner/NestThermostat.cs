using System;using System.Collections.Generic;using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DashRunner
{
    /// <summary>
    /// Holds one thermostat's cached state plus the tokens and IDs needed to reach it. Fields are
    /// filled by GetStatus and stay at constructor defaults until the first successful refresh.
    /// </summary>
    public class NestThermostat
    {
        #region Public Properties
        // name of stat
        public string name { get; set; }

        // structure ID
        public string structureId { get; set; }

        // stat ID
        public string thermostatId { get; set; }

        // state ID for repsonse
        public string authState { get; set; }

        // away (home/away to set, to determine if we are away inside code)
        public string away { get; set; }

        // current access token
        public string accessToken { get; set; }

        // pin to get access token from nest
        public string pin { get; set; }

        // base url to get access tokens
        private string baseUrl { get; set; }

        // JSON response from server, use for debug
        public string lastResponse { get; set; }

        // last error if something happened         
        public string lastError { get; set; }

        // target temp off stat (Fahrenheit)
        public Int16 targetTemperature { get; set; }

        // ambient temp (Fahrenheit)
        public Int16 ambientTemperature { get; set; }

        // humidity percent
        public Int16 humidity { get; set; }

        // heating/cooling status from stat (for debug)
        public string hvac_state { get; set; }

        // heating/cooling mode from stat (for debug)
        public string hvac_mode { get; set; }

        // pretty status summary for debug
        public string statusSummary { get; set; }

        // target temp for cooling (Fahrenheit)
        public Int16 target_temperature_high_f { get; set; }

        // target temp for heat (Fahrenheit)
        public Int16 target_temperature_low_f { get; set; }

        #endregion

        public NestThermostat()
        {
            name = "";
            structureId = "";
            thermostatId = "";
            away = "";
            accessToken = "";
            authState = "";
            pin = "";
            lastError = "";
            baseUrl = "https://api.home.nest.com/oauth2/access_token";
            lastResponse = "";
            lastError = "";
            // Placeholder targets shown before the first status refresh. GetStatus overwrites
            // them, with 0 for any field the device omits.
            targetTemperature = 68;
            ambientTemperature = 0;
            humidity = 0;
            // Starts as "off" so the display has a mode before any data arrives.
            hvac_state = "off";
            hvac_mode = "";
            statusSummary = "";
            target_temperature_low_f = 68;
            target_temperature_high_f = 75;



        }


        // client ID from nest (registered at nest.com developers)
        private const string clientId = "YOUR_NEST_CLIENT_ID";

        // product secret from nest 
        private const string productSecret = "YOUR_NEST_CLIENT_SECRET";

        // call to launch browser to have user put in credentials to get pin
        public void GetNestAuth()
        {
            // start browser; user comes back with a pin code for a new session
            System.Diagnostics.Process.Start(string.Format("https://home.nest.com/login/oauth2?client_id={0}&state={1}", clientId, authState));
        }

        // simple POST to a URL, returns the response body (empty on error)
        public string Get(string url)
        {
            string strResponse = "";
            HttpWebRequest request = System.Net.WebRequest.CreateHttp(url);
            request.Method = "POST";
            // The request is sent as a POST with the parameters in the query string and no body.
            request.MediaType = "text/html";

            try
            {
                WebResponse response = request.GetResponse();
                Stream responseStream = response.GetResponseStream();
                StreamReader readStream = new StreamReader(responseStream, Encoding.UTF8);
                strResponse = readStream.ReadToEnd();
                response.Close();
                readStream.Close();

            }
            catch (Exception e)
            {
                lastError = string.Format("ERROR: {0}", e.Message);
            }


            // Returns "" on any failure, and lastError holds the reason. Callers test for length 0
            // rather than catching.
            return strResponse;
        }

        // do not call until the pin is set (via dashboard control), will parse JSON response out and put into access token slot
        public void GetAccessToken(string pinCode)
        {
            string result = this.Get(string.Format("{0}?client_id={1}&code={2}&client_secret={3}&grant_type=authorization_code", baseUrl, clientId, pinCode, productSecret));

            // An empty result means the request failed, so accessToken keeps its previous value.
            if (result.Length == 0)
                return;

            dynamic data = JsonConvert.DeserializeObject(result);
            // Only access_token is read from the reply. Any other fields are discarded.
            this.accessToken = data.access_token;

        }

        // call to get the structure, uses current access token
        // only one structure to use, but get's ID for further calls
        public void GetStructure()
        {
            if (accessToken.Length == 0)
                return;

            string structureResult = "";
            using (WebClient wc = new WebClient())
            {
                structureResult = wc.DownloadString(string.Format("https://developer-api.nest.com/structures/?auth={0}", accessToken));
                
                dynamic structureVals = JsonConvert.DeserializeObject(structureResult);
                // The structure ID is the text before the first colon of the raw JSON, with braces
                // and quotes stripped. For example {"abc":{...}} gives abc. Only the first
                // structure is ever used.
                string[] keys = structureResult.Split(':');
                this.structureId = keys[0].Replace("{", "").Replace("\"", "");

            }

            
            
        }

        // call to get status of stat (uses w/e access token is currently active)
        // get's current state of stat, variables put into nice wrapper classvariables
        // call once per refresh timer cycle
        public void GetStatus()
        {
            // Nothing is requested unless authState is non-empty.
            if (this.authState.Length == 0)
                return;

            try
            {
                // The structure is fetched lazily, only once, and reused on later refreshes.
                if (this.structureId.Length == 0)
                    this.GetStructure();

                // Checked again because GetStructure returns without setting anything when there is no
                // access token.
                if (this.structureId.Length == 0)
                    return;

                string statusResult = "";
                using (WebClient wc = new WebClient())
                {
                    statusResult = wc.DownloadString(string.Format("https://developer-api.nest.com/structures/{0}?auth={1}", this.structureId, accessToken));

                    dynamic statusVals = JsonConvert.DeserializeObject(statusResult);
                    this.name = statusVals.name;
                    // Flattens the JSON thermostats array to its bare text, so a one-entry array
                    // ["t1"] becomes t1, which is then used directly in the device URL.
                    this.thermostatId = statusVals.thermostats.ToString().Replace(Environment.NewLine, "").Replace("[", "").Replace("]", "").Replace(" ", "").Replace("\"", "");
                    this.away = statusVals.away;
                    using (WebClient wc2 = new WebClient())
                    {
                        statusResult = wc2.DownloadString(string.Format("https://developer-api.nest.com/devices/thermostats/{0}?auth={1}", this.thermostatId, accessToken));

                        statusVals = JsonConvert.DeserializeObject(statusResult);
                        // Humidity goes through Convert.ToInt16. The other numeric fields rely on the
                        // dynamic conversion to Int16, and a missing field gives 0.
                        this.humidity = (statusVals.humidity != null) ? Convert.ToInt16(statusVals.humidity) : (Int16)0;
                        this.ambientTemperature = (statusVals.ambient_temperature_f != null) ? statusVals.ambient_temperature_f : (Int16)0;
                        this.targetTemperature = (statusVals.target_temperature_f != null) ? statusVals.target_temperature_f : (Int16)0;
                        this.target_temperature_low_f = (statusVals.target_temperature_low_f != null) ? statusVals.target_temperature_low_f : (Int16)0;
                        this.target_temperature_high_f = (statusVals.target_temperature_high_f != null) ? statusVals.target_temperature_high_f : (Int16)0;
                        this.hvac_state = (statusVals.hvac_state != null) ? statusVals.hvac_state : "off";
                        // A missing mode is treated as cool, so SetTargetTemperature takes the
                        // single-target path.
                        this.hvac_mode = (statusVals.hvac_mode != null) ? statusVals.hvac_mode : "cool";
                        this.statusSummary = string.Format("Name: {0}, Away: {1}, Target Temp: {2}, Ambient Temp: {3}, Humidity {4}", this.name, this.away, this.targetTemperature, this.ambientTemperature, this.humidity);


                    }

                }
            }
            catch (Exception e)
            {
                // Reported the way Get reports its failures.
                lastError = string.Format("ERROR: {0}", e.Message);
            }
        }

        // utility call to change the stat HVAC temp
        public void SetTargetTemperature(Int16 targetTemp, Int16 targetTempHigh)
        {
            string url = string.Format("https://developer-api.nest.com/devices/thermostats/{0}?auth={1}", this.thermostatId, this.accessToken);
            HttpWebRequest wr = (HttpWebRequest)HttpWebRequest.Create(url);
            wr.ContentType = "application/json";
            wr.Method = "PUT";

            try
            {
                using (StreamWriter writer = new StreamWriter(wr.GetRequestStream()))
                {
                    // hvac_mode comes from the last GetStatus. It is "" until then, so only
                    // "heat-cool" sends the low/high pair. Otherwise targetTempHigh is ignored and
                    // one target is sent, e.g. {"target_temperature_f":70}.
                    if (hvac_mode == "heat-cool")
                    {
                        writer.Write("{\"target_temperature_low_f\":");
                        writer.Write(string.Format("{0}", targetTemp));
                        writer.Write(",\"target_temperature_high_f\":");
                        writer.Write(string.Format("{0}", targetTempHigh));
                    }
                    else
                    {
                        writer.Write("{\"target_temperature_f\":");
                        writer.Write(string.Format("{0}", targetTemp));

                    }
                    writer.Write("}");
                    writer.Flush();
                    writer.Close();

                }

                // GetResponse throws on a non-success HTTP status, so server rejections land in
                // the catch below.
                HttpWebResponse webResponse = (HttpWebResponse)wr.GetResponse();
                using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                {
                    lastResponse = streamReader.ReadToEnd();
                }

            }
            catch (Exception e)
            {
                // Failures here are reported through lastResponse, not lastError, so callers must
                // check lastResponse.
                lastResponse = "Error: " + e.Message;
            }

        }

        // utility call to set the state of away/home
        public void SetAwayState(bool isAway)
        {
            // A request is skipped only when the cached state (read by GetStatus or set by a
            // successful PUT) is already away and away is requested again. Asking for home always
            // sends a PUT.
            if (this.away == "away")
            {
                if (isAway == true)
                    return;
            }

            try
            {
                // structureId must already be set by GetStatus, or the URL has an empty path
                // segment.
                string url = string.Format("https://developer-api.nest.com/structures/{0}?auth={1}", this.structureId, this.accessToken);
                HttpWebRequest wr = (HttpWebRequest)HttpWebRequest.Create(url);
                wr.ContentType = "application/json";
                wr.Method = "PUT";

                using (StreamWriter writer = new StreamWriter(wr.GetRequestStream()))
                {
                    if (isAway == true)
                    {
                        writer.Write("{\"away\": \"away\"}");
                    }
                    else
                    {
                        writer.Write("{\"away\": \"home\"}");
                    }
                    writer.Flush();
                    writer.Close();

                }

                HttpWebResponse webResponse = (HttpWebResponse)wr.GetResponse();
                using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                {
                    lastResponse = streamReader.ReadToEnd();
                }
                this.away = isAway ? "away" : "home";

            }
            catch (Exception e)
            {
                lastResponse = "Error: " + e.Message;
            }


        }


    }
}
