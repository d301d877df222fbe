using System;
using System.IO;
using System.Net;
using System.Text;

namespace DashRunner
{
    /// <summary>
    /// One REST request of an action, saved with it in config.xml, and the result of its last
    /// send. No field is null after construction.
    /// </summary>
    public class RestReq
    {
        public RestReq()
        {
            address = "";
            method = "GET";
            contentType = "";
            body = "";
            lastError = "";
            responseStatusCode = "";
            responseStatusDescription = "";
            responseBody = "";
        }

        public string address { get; set; }
        public string method { get; set; }
        public string contentType { get; set; }
        public string body { get; set; }

        // possible error message
        public string lastError { get; set; }

        // capture the response from the server
        public string responseStatusCode { get; set; }
        public string responseStatusDescription { get; set; }
        public string responseBody { get; set; }

        /// <summary>
        /// Sends the request; the body goes out for every method but GET. A failure to connect or
        /// an error status sets lastError, and the response fields stay empty.
        /// </summary>
        public void GetResponse()
        {
            lastError = "";
            responseStatusCode = "";
            responseStatusDescription = "";
            responseBody = "";

            HttpWebRequest httpWReq = WebRequest.Create(address) as HttpWebRequest;
            httpWReq.Method = method;
            if (contentType.Length > 0)
                httpWReq.ContentType = contentType;

            try
            {
                if (body.Length > 0 && method != "GET")
                {
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    using (Stream requestStream = httpWReq.GetRequestStream())
                    {
                        requestStream.Write(data, 0, data.Length);
                    }
                }

                using (HttpWebResponse httpWResp = httpWReq.GetResponse() as HttpWebResponse)
                {
                    using (StreamReader readStream = new StreamReader(httpWResp.GetResponseStream()))
                    {
                        responseStatusCode = ((int)httpWResp.StatusCode).ToString();
                        responseStatusDescription = httpWResp.StatusDescription;
                        responseBody = readStream.ReadToEnd();
                    }
                }
            }
            catch (WebException ex)
            {
                lastError = ex.Message;
                if (ex.Response != null)
                    ex.Response.Close();
            }
        }
    }
}
