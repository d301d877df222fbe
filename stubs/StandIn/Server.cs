// StandIn: a stand-in for the devices and services DashRunner talks to, which cannot be had here.
// This file is the plain HTTP/1.1 server on TcpListener: it parses requests (origin-form and
// absolute-form, Content-Length or chunked bodies), answers CONNECT by terminating TLS with the
// stand-in certificate, and hands every request to the Devices dispatcher.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace StandIn
{
    /// <summary>Settings for a Server. Port 0 (main or WeMo) picks a free port.</summary>
    public class Options
    {
        public string Address = "127.0.0.1";
        public int Port = 8080;
        /// <summary>Extra listener for the WeMo switch; null or empty turns it off.</summary>
        public string WemoAddress = "127.0.0.1";
        public int WemoPort = 49153;
        public string BlueIrisUser = "admin";
        public string BlueIrisPassword = "secret";
        /// <summary>Folder zipped for /drupdate.zip; null gives 404.</summary>
        public string UpdateDir = null;
        /// <summary>File that keeps registered Hue users and issued Nest tokens across restarts; null keeps them in memory only.</summary>
        public string KeepFile = null;
        /// <summary>Where the one-line-per-request log goes; null means Console.Out.</summary>
        public TextWriter Log = null;
    }

    /// <summary>One parsed HTTP request.</summary>
    public class Request
    {
        public string Method = "";
        public string Target = "";   // as sent on the request line
        public string Host = "";
        public string Path = "/";    // without the query
        public string Query = "";    // without the '?'
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] BodyBytes = new byte[0];
        public string Body { get { return Encoding.UTF8.GetString(BodyBytes); } }

        public string Header(string name)
        {
            string v;
            return Headers.TryGetValue(name, out v) ? v : null;
        }

        public string QueryValue(string name)
        {
            foreach (string pair in Query.Split('&'))
            {
                int eq = pair.IndexOf('=');
                string k = eq < 0 ? pair : pair.Substring(0, eq);
                if (Uri.UnescapeDataString(k) == name)
                    return eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            return null;
        }
    }

    /// <summary>One HTTP response.</summary>
    public class Response
    {
        public int Status = 200;
        public string ContentType = "text/plain";
        public byte[] Body = new byte[0];

        public static Response Text(int status, string contentType, string text)
        {
            return new Response { Status = status, ContentType = contentType, Body = Encoding.UTF8.GetBytes(text) };
        }
    }

    /// <summary>The stand-in server: Start() opens the listeners, Stop() closes them.</summary>
    public class Server
    {
        readonly Options options;
        readonly TextWriter log;
        readonly object logLock = new object();
        readonly List<TcpListener> listeners = new List<TcpListener>();
        X509Certificate2 certificate;
        volatile bool running;

        /// <summary>All device state, for tests to inspect.</summary>
        public Devices Devices { get; private set; }
        /// <summary>Main port actually bound (useful when Options.Port was 0).</summary>
        public int Port { get; private set; }
        /// <summary>WeMo port actually bound, or 0 when that listener is off.</summary>
        public int WemoPort { get; private set; }

        public Server(Options options)
        {
            this.options = options ?? new Options();
            log = this.options.Log ?? Console.Out;
            Devices = new Devices(this.options);
        }

        public void Start()
        {
            certificate = LoadCertificate();
            running = true;
            Port = Listen(options.Address, options.Port);
            if (!string.IsNullOrEmpty(options.WemoAddress))
                WemoPort = Listen(options.WemoAddress, options.WemoPort);
        }

        public void Stop()
        {
            running = false;
            lock (listeners)
            {
                foreach (TcpListener l in listeners)
                    l.Stop();
                listeners.Clear();
            }
        }

        X509Certificate2 LoadCertificate()
        {
            // standin.pfx (empty password) is copied into the program's folder by the build.
            string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "standin.pfx");
            if (!File.Exists(path))
            {
                Console.Error.WriteLine("StandIn: no certificate at " + path + ", CONNECT will fail");
                return null;
            }
            return new X509Certificate2(path, "", X509KeyStorageFlags.Exportable);
        }

        int Listen(string address, int port)
        {
            var listener = new TcpListener(IPAddress.Parse(address), port);
            listener.Start();
            lock (listeners) listeners.Add(listener);
            var t = new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "StandIn accept " + address };
            t.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        void AcceptLoop(TcpListener listener)
        {
            while (running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }   // listener stopped
                var t = new Thread(() => HandleConnection(client)) { IsBackground = true, Name = "StandIn connection" };
                t.Start();
            }
        }

        void HandleConnection(TcpClient client)
        {
            try
            {
                using (client)
                {
                    client.ReceiveTimeout = 30000;
                    client.SendTimeout = 30000;
                    Stream stream = client.GetStream();
                    Request req = ReadRequest(stream);
                    if (req == null)
                        return;
                    if (req.Method == "CONNECT")
                    {
                        WriteLog(req);
                        WriteAscii(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
                        stream.Flush();
                        using (var ssl = new SslStream(stream, false))
                        {
                            ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
                            Request inner = ReadRequest(ssl);
                            if (inner != null)
                                Serve(ssl, inner);
                        }
                    }
                    else
                    {
                        Serve(stream, req);
                        client.Client.Shutdown(SocketShutdown.Send);
                    }
                }
            }
            catch (Exception ex)
            {
                if (running)
                    Console.Error.WriteLine("StandIn: connection failed: " + ex.GetType().Name + ": " + ex.Message);
            }
        }

        void Serve(Stream stream, Request req)
        {
            WriteLog(req);
            Response res;
            try { res = Devices.Handle(req); }
            catch (Exception ex) { res = Response.Text(500, "text/plain", "stand-in failure: " + ex.Message); }
            var head = new StringBuilder();
            head.AppendFormat("HTTP/1.1 {0} {1}\r\n", res.Status, Reason(res.Status));
            head.AppendFormat("Content-Type: {0}\r\n", res.ContentType);
            head.AppendFormat("Content-Length: {0}\r\n", res.Body.Length);
            // Each connection serves one request and every response says Connection: close, unlike
            // the HTTP/1.1 default of persistent connections.
            head.Append("Connection: close\r\n\r\n");
            WriteAscii(stream, head.ToString());
            if (req.Method != "HEAD")
                stream.Write(res.Body, 0, res.Body.Length);
            stream.Flush();
        }

        static string Reason(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 400: return "Bad Request";
                case 401: return "Unauthorized";
                case 404: return "Not Found";
                case 405: return "Method Not Allowed";
                case 500: return "Internal Server Error";
                // A status not listed above gets the word "Status" as its reason phrase rather
                // than the standard phrase for that code.
                default: return "Status";
            }
        }

        void WriteLog(Request req)
        {
            string path = req.Query.Length > 0 ? req.Path + "?" + req.Query : req.Path;
            if (req.Method == "CONNECT")
                path = req.Target;
            string body = req.BodyBytes.Length == 0 ? "-" : req.Body.Replace("\r", "\\r").Replace("\n", "\\n");
            lock (logLock)
            {
                log.WriteLine("{0} {1} {2} {3}", req.Method, req.Host, path, body);
                log.Flush();
            }
        }

        static void WriteAscii(Stream s, string text)
        {
            byte[] b = Encoding.ASCII.GetBytes(text);
            s.Write(b, 0, b.Length);
        }

        /// <summary>Reads one request; null when the peer closed before sending one.</summary>
        static Request ReadRequest(Stream s)
        {
            string line = ReadLine(s);
            while (line != null && line.Length == 0)
                line = ReadLine(s);
            if (line == null)
                return null;
            string[] parts = line.Split(' ');
            if (parts.Length < 2)
                throw new IOException("bad request line: " + line);
            var req = new Request { Method = parts[0].ToUpperInvariant(), Target = parts[1] };
            string h;
            while (!string.IsNullOrEmpty(h = ReadLine(s)))
            {
                int colon = h.IndexOf(':');
                if (colon > 0)
                    req.Headers[h.Substring(0, colon).Trim()] = h.Substring(colon + 1).Trim();
            }
            req.Host = req.Header("Host") ?? "";

            string target = req.Target;
            if (req.Method == "CONNECT")
            {
                req.Host = target;
                return req;
            }
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                var uri = new Uri(target);
                req.Host = uri.IsDefaultPort ? uri.Host : uri.Host + ":" + uri.Port;
                target = uri.PathAndQuery;
            }
            int q = target.IndexOf('?');
            req.Path = q < 0 ? target : target.Substring(0, q);
            req.Query = q < 0 ? "" : target.Substring(q + 1);

            if ((req.Header("Expect") ?? "").ToLowerInvariant().Contains("100-continue"))
            {
                WriteAscii(s, "HTTP/1.1 100 Continue\r\n\r\n");
                s.Flush();
            }

            if ((req.Header("Transfer-Encoding") ?? "").ToLowerInvariant().Contains("chunked"))
            {
                var body = new MemoryStream();
                while (true)
                {
                    string sizeLine = ReadLine(s) ?? "0";
                    int semi = sizeLine.IndexOf(';');
                    if (semi >= 0) sizeLine = sizeLine.Substring(0, semi);
                    int size = Convert.ToInt32(sizeLine.Trim(), 16);
                    if (size == 0)
                    {
                        while (!string.IsNullOrEmpty(ReadLine(s))) { }   // trailers
                        break;
                    }
                    byte[] chunk = ReadExactly(s, size);
                    body.Write(chunk, 0, chunk.Length);
                    ReadLine(s);
                }
                req.BodyBytes = body.ToArray();
            }
            else
            {
                int length;
                if (int.TryParse(req.Header("Content-Length"), out length) && length > 0)
                    req.BodyBytes = ReadExactly(s, length);
            }
            return req;
        }

        static string ReadLine(Stream s)
        {
            var bytes = new List<byte>();
            while (true)
            {
                int b = s.ReadByte();
                if (b < 0)
                    return bytes.Count == 0 ? null : Encoding.UTF8.GetString(bytes.ToArray());
                if (b == '\n')
                    break;
                bytes.Add((byte)b);
            }
            if (bytes.Count > 0 && bytes[bytes.Count - 1] == '\r')
                bytes.RemoveAt(bytes.Count - 1);
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        static byte[] ReadExactly(Stream s, int count)
        {
            byte[] buf = new byte[count];
            int done = 0;
            while (done < count)
            {
                int n = s.Read(buf, done, count - done);
                if (n <= 0)
                    throw new IOException("connection closed inside the body");
                done += n;
            }
            return buf;
        }
    }
}
