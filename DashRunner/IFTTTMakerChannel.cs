/*
 * Sends an event to the IFTTT Maker webhook and records the outcome in lastResponse. Trigger
 * builds the URL from the event name and the stored key, writes a JSON body only when a value is
 * given, then reads the reply body. Failures are stored as text instead of thrown, so callers must
 * read lastResponse after each call.
 */
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json;

namespace DashRunner {
    public class IFTTTMakerChannel {
        public string iftttMakerKey { get; set; }
        public string lastResponse { get; set; }

        public IFTTTMakerChannel () {
            iftttMakerKey = "";
            lastResponse = "";
        }

        public IFTTTMakerChannel (string makerKey) {
            iftttMakerKey = makerKey;
            lastResponse = "";
        }

        public void Trigger (string iftttEvent, string val1, string val2, string val3) {
            if (iftttMakerKey.Length == 0) {
                lastResponse = "ERROR: Missing Maker Key";
                return;
            }

            string url = string.Format ("https://maker.ifttt.com/trigger/{0}/with/key/{1}", iftttEvent, iftttMakerKey);
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create (url);
            req.ContentType = "application/json";
            req.Method = "PUT";
            try {
                // A null value throws here, lands in the catch below and becomes an error message;
                // if all three are empty, the request goes out with no body.
                if (val1.Length > 0 || val2.Length > 0 || val3.Length > 0) {
                    using (StreamWriter streamWriter = new StreamWriter (req.GetRequestStream ())) {
                        // hasParam puts a comma only between written pairs, so setting just val2
                        // and val3 gives { "value2" : "x", "value3" : "y"}.
                        bool hasParam = false;
                        streamWriter.Write ("{ ");
                        if (val1.Length > 0) {
                            streamWriter.Write ("\"value1\" : \"");
                            streamWriter.Write (EscapeJson (val1));
                            streamWriter.Write ("\"");
                            hasParam = true;
                        }
                        if (val2.Length > 0) {
                            if (hasParam) { streamWriter.Write (", "); }
                            streamWriter.Write ("\"value2\" : \"");
                            streamWriter.Write (EscapeJson (val2));
                            streamWriter.Write ("\"");
                            hasParam = true;
                        }
                        if (val3.Length > 0) {
                            if (hasParam) { streamWriter.Write (", "); }
                            streamWriter.Write ("\"value3\" : \"");
                            streamWriter.Write (EscapeJson (val3));
                            streamWriter.Write ("\"");
                            hasParam = true;
                        }
                        streamWriter.Write ("}");
                        streamWriter.Flush ();
                        streamWriter.Close ();
                    }
                }

                // A non-success HTTP status throws here, so lastResponse then holds the exception
                // message rather than the reply body.
                HttpWebResponse httpResponse = (HttpWebResponse)req.GetResponse ();
                using (StreamReader streamReader = new StreamReader (httpResponse.GetResponseStream ())) {
                    lastResponse = streamReader.ReadToEnd ();
                }
            }
            catch (Exception ex) {
                lastResponse = "Error: " + ex.Message;
                return;
            }
        }

        /// <summary>
        /// JsonConvert.ToString returns the escaped value wrapped in double quotes, and dropping
        /// the first and last characters leaves only the escaped text, so a"b becomes a\"b.
        /// </summary>
        private static string EscapeJson (string value) {
            string quoted = JsonConvert.ToString (value);
            return quoted.Substring (1, quoted.Length - 2);
        }

    }
}
