// Drives the WizHue registration step through the form's own Next handler (reached by reflection)
// against a one-shot HTTP listener on 127.0.0.1. Outcomes are read from fields and labels, so no
// MessageBox is involved.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DashRunner.Tests
{
    public class WizardTests
    {
        /// <summary>
        /// Holds the method, path and body of the single request the test listener serves.
        /// </summary>
        private sealed class Received
        {
            public string Method;
            public string Path;
            public string Body;
        }

        /// <summary>
        /// Reads a private instance field by name; a wrong name makes GetField return null, and the
        /// call then throws.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Invokes a private handler with the form as sender and EventArgs.Empty, so the handler
        /// must take exactly (object, EventArgs).
        /// </summary>
        private static void Call(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { form, EventArgs.Empty });
        }

        /// <summary>
        /// Binds port 0 so the system picks a free port, then releases it for the HttpListener to
        /// use.
        /// </summary>
        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // Runs WizHue page 1 -> page 2 -> Next (register) against a bridge that answers reply.
        private static Received Register(WizHue wh, string reply, out string address)
        {
            int port = FreePort();
            address = "127.0.0.1:" + port;
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
                listener.Start();
                // Serves exactly one request, records it and answers with reply; the task result
                // is what Register returns.
                Task<Received> serve = Task.Run(() =>
                {
                    HttpListenerContext ctx = listener.GetContext();
                    Received r = new Received { Method = ctx.Request.HttpMethod, Path = ctx.Request.Url.AbsolutePath };
                    using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        r.Body = sr.ReadToEnd();
                    byte[] data = Encoding.UTF8.GetBytes(reply);
                    ctx.Response.ContentType = "application/json";
                    // The length is set before writing, and Close sends the response to the
                    // wizard.
                    ctx.Response.ContentLength64 = data.Length;
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                    ctx.Response.Close();
                    return r;
                });

                Field<TextBox>(wh, "txtBridgeIp").Text = address;
                Call(wh, "btnWizNext_Click");   // to the link button page
                // The first Next has to land on tab 1; the second Next only registers from there.
                Assert.Equal(1, Field<TabControl>(wh, "tcWiz").SelectedIndex);
                Call(wh, "btnWizNext_Click");   // registers
                // Bounds the wait at 20 seconds, so a wizard that never calls the bridge fails
                // with this message.
                Assert.True(serve.Wait(TimeSpan.FromSeconds(20)), "the bridge was not called");
                return serve.Result;
            }
        }

        [Fact]
        public void HueSuccessReplyGivesTheUserKey()
        {
            using (WizHue wh = new WizHue())
            {
                // Creates the form's handle before its handlers are driven.
                wh.CreateControl();
                string address;
                Received r = Register(wh, "[{\"success\":{\"username\":\"abc123key\"}}]", out address);

                Assert.Equal("POST", r.Method);
                Assert.Equal("/api", r.Path);
                // The registration body names the device as "DashRunner#" followed by the machine
                // name.
                Assert.Equal("DashRunner#" + Environment.MachineName, (string)JObject.Parse(r.Body)["devicetype"]);
                Assert.Equal("abc123key", wh._hueUserKey);
                Assert.Equal(address, wh._hueBridgeIP);
                // A success reply stores the key and the bridge address, and moves the wizard on
                // to tab 2.
                Assert.Equal(2, Field<TabControl>(wh, "tcWiz").SelectedIndex);
            }
        }

        [Fact]
        public void HueLinkButtonErrorKeepsKeyEmptyAndStays()
        {
            using (WizHue wh = new WizHue())
            {
                wh.CreateControl();
                string address;
                Register(wh, "[{\"error\":{\"type\":101,\"address\":\"\",\"description\":\"link button not pressed\"}}]", out address);

                // A link-button error leaves the key empty, keeps the wizard on tab 1 and shows
                // the bridge's description in lblLinkStatus.
                Assert.Equal("", wh._hueUserKey);
                Assert.Equal(1, Field<TabControl>(wh, "tcWiz").SelectedIndex);
                Assert.Equal("link button not pressed", Field<Label>(wh, "lblLinkStatus").Text);
            }
        }
    }
}
