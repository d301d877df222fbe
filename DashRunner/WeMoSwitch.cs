/*
 * Controls a networked switch over HTTP. GetStatus downloads the device's setup.xml and copies
 * four elements into the properties. SetState posts a SOAP SetBinaryState envelope to the control
 * URL and records the reply's status and body, or the error message. TurnOn and TurnOff call
 * SetState and then GetStatus to refresh binaryState. Every call uses ipAddress and port, so those
 * must be set first.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Xml;
using System.Xml.Serialization;

namespace DashRunner
{
    public class WeMoSwitch
    {
        // configuration
        public WeMoSwitch()
        {
            ipAddress = "";
            // Default port used when the caller does not set one; it is joined into both the
            // setup.xml URL and the control URL.
            port = "49153";
            name = "";
            // "0" reads as off, and ToggleState treats any other value as on.
            binaryState = "0";
            lastError = "";
            modelDescription = "";
            responseStatusBody = "";
            responseStatusCode = "";
            responseStatusDescription = "";
            serialNumber = "";
        }
        public string ipAddress { get; set; }
        public string port { get; set; }

        // info obtained from device
        public string name { get; set; }
        public string binaryState { get; set; }
        public string modelDescription { get; set; }
        public string serialNumber { get; set; }

        // possible error message
        public string lastError { get; set; }

        // capture the response from the device
        public string responseStatusCode { get; set; }
        public string responseStatusDescription { get; set; }
        public string responseStatusBody { get; set; }

        public void TurnOn()
        {
            SetState("1");
            GetStatus();  // to update .binaryState
        }

        public void TurnOff()
        {
            SetState("0");
            GetStatus();  // to update .binaryState
        }

        public void ToggleState()
        {
            // If binaryState is "0", "1" is sent, and any other value sends "0". Unlike TurnOn and
            // TurnOff, binaryState is not refreshed here, so it keeps the old reading until
            // GetStatus runs.
            SetState((binaryState == "0") ? "1" : "0");
        }

        public void GetStatus()
        {
            string strResponse = "";
            using (WebClient wcl = new WebClient())
            {
                // Exceptions from the download are not caught here, so a failure reaches the
                // caller and lastError is left unchanged.
                strResponse = wcl.DownloadString(String.Format("http://{0}:{1}/setup.xml", ipAddress, port));
            }

            using (XmlReader xml = XmlReader.Create(new StringReader(strResponse)))
            {
                // XmlReader only moves forward, so these reads must follow the order in which the
                // elements appear in the document. If an element is missing, ReadToFollowing stops
                // at the end and the next content read fails.
                xml.ReadToFollowing("friendlyName");
                name = xml.ReadElementContentAsString();
                xml.ReadToFollowing("modelDescription");
                modelDescription = xml.ReadElementContentAsString();
                xml.ReadToFollowing("serialNumber");
                serialNumber = xml.ReadElementContentAsString();
                xml.ReadToFollowing("binaryState");
                binaryState = xml.ReadElementContentAsString();
            }
        }

        /// <summary>
        /// The argument is written into the XML unescaped, between the BinaryState tags, so callers
        /// pass "0" or "1". lastError is cleared first so that only this call's failure is kept.
        /// </summary>
        public void SetState(string BinaryState)
        {
            // get the ball rolling
            lastError = "";

            HttpWebRequest httpWReq =
            WebRequest.Create(String.Format("http://{0}:{1}/upnp/control/basicevent1", ipAddress, port)) as HttpWebRequest;

            // build the xml

            StringBuilder postData = new StringBuilder();

            postData.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            postData.Append("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\" s:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">");
            postData.Append("<s:Body>");
            postData.Append("<u:SetBinaryState xmlns:u=\"urn:Belkin:service:basicevent:1\">");

            postData.Append("<BinaryState>");
            postData.Append(BinaryState);
            postData.Append("</BinaryState>");

            postData.Append("</u:SetBinaryState>");

            // The header only has to be added before GetRequestStream sends the request, so its
            // place among the body appends does not matter.
            httpWReq.Headers.Add("SOAPACTION:\"urn:Belkin:service:basicevent:1#SetBinaryState\"");

            postData.Append("</s:Body>");
            postData.Append("</s:Envelope>");

            // convert the xml - <?xml version=\"1.0\" encoding=\"utf-8\"?>  is important!

            UTF8Encoding encoding = new UTF8Encoding();

            // do the rest of this - close to the Send...

            httpWReq.ContentType = "text/xml; charset=\"utf-8\"";
            httpWReq.Method = "POST";

            // Write the data to the request stream

            using (Stream requestStream = httpWReq.GetRequestStream())
            {
                // The byte count uses the same UTF-8 encoding as the bytes, so the written length
                // matches the data.
                requestStream.Write(encoding.GetBytes(postData.ToString()), 0, encoding.GetByteCount(postData.ToString()));
            }

            // Get the response.
            try
            {
                // HttpWebRequest also throws WebException for error statuses such as 500. In that
                // case the three responseStatus properties keep their previous values and only
                // lastError changes.
                HttpWebResponse httpWResp = httpWReq.GetResponse() as HttpWebResponse;  // throws WebException when unable to connect

                using (Stream responseStream = httpWResp.GetResponseStream())
                {
                    using (StreamReader readStream = new StreamReader(responseStream))
                    {
                        // load up the response status code

                        responseStatusCode = httpWResp.StatusCode.ToString();  // typically: OK: 200, INTERNAL SERVER ERROR 500
                        responseStatusDescription = httpWResp.StatusDescription;   // typically: OK or Internal Server Error
                        responseStatusBody = readStream.ReadToEnd();
                    }
                }
            }
            catch (WebException ex)
            {
                lastError = ex.Message;
                // A failed request can still carry a response, which is closed here to release its
                // connection.
                if (ex.Response != null)
                    ex.Response.Close();
            }
        }
    }
}
