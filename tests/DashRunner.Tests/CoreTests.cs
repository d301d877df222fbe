/*
 * Exercises the non-UI core against real resources. A loopback HttpListener answers one RestReq,
 * and Config is saved to and deserialized from a temporary folder. DashItem press counting,
 * sequence numbering and validation are driven with small action lists, and the SysProc helpers
 * and program launching are checked. Each test that writes files works in its own folder under the
 * temp path and deletes it at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Xunit;

namespace DashRunner.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Binds port 0 so the system picks an unused loopback port, then reads it back and
        /// releases it for the caller.
        /// </summary>
        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void RestRequestReturnsStatusAndBodyOrError()
        {
            string prefix = string.Format("http://127.0.0.1:{0}/", FreePort());
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                string received = "";
                // Serves exactly one request: it records the method and body, answers 201 with
                // body "done", and the thread ends.
                Thread server = new Thread(() =>
                {
                    HttpListenerContext ctx = listener.GetContext();
                    received = ctx.Request.HttpMethod + " " + new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    byte[] reply = Encoding.UTF8.GetBytes("done");
                    ctx.Response.StatusCode = 201;
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                });
                server.Start();

                RestReq req = new RestReq() { address = prefix + "hook", method = "POST", contentType = "application/json", body = "{\"a\":1}" };
                req.GetResponse();
                // Waits up to 10 s for the server thread, so received is set before the asserts
                // read it.
                server.Join(10000);

                Assert.Equal("POST {\"a\":1}", received);
                Assert.Equal("", req.lastError);
                Assert.Equal("201", req.responseStatusCode);
                Assert.Equal("done", req.responseBody);
            }

            // A freshly freed port with no listener gives a connection failure: lastError is
            // filled and no status code is recorded.
            RestReq unreachable = new RestReq() { address = string.Format("http://127.0.0.1:{0}/", FreePort()) };
            unreachable.GetResponse();
            Assert.NotEqual("", unreachable.lastError);
            Assert.Equal("", unreachable.responseStatusCode);
        }

        [Fact]
        public void ConfigRoundTripMovesOldSettings()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            // The old flat settings (hueUser, hueBridgeIp, wemoIp, biIpAndPort and the Blue Iris
            // login) are filled in so LoadCleanup has something to move into the nested objects.
            Config config = new Config() { configFile = dir + "config.xml", dataDirectory = dir, hueUser = "user1", hueBridgeIp = "127.0.0.1:8080", wemoIp = "127.0.0.2", biIpAndPort = "127.0.0.3:81", biUserName = "admin", biPassword = "c2VjcmV0" };
            DashItem di = new DashItem("74-C2-46-12-34-56") { name = "Dash" };
            // fireOnPress 0 and empty hours are the values LoadCleanup replaces with press 1,
            // 00:00 and 23:59.
            di.actions.Add(new DashAction() { seq = 2, description = "second", actCommand = "b", fireOnPress = 0, startHour = "", endHour = "" });
            di.actions.Add(new DashAction() { seq = 1, description = "first", actCommand = "a" });
            config.items.Add(di);
            Assert.True(config.SaveConfig());

            Config loaded;
            using (FileStream fs = new FileStream(config.configFile, FileMode.Open))
                loaded = (Config)new XmlSerializer(typeof(Config)).Deserialize(fs);
            // dataDirectory is set before LoadCleanup because the button's log path is built from
            // it.
            loaded.dataDirectory = dir;
            loaded.LoadCleanup();

            Assert.Equal("user1", loaded.hueBridge.hueUser);
            Assert.Equal("127.0.0.1:8080", loaded.hueBridge.hueBridgeIp);
            Assert.Equal("", loaded.hueUser);
            Assert.Equal("127.0.0.2", loaded.wemoSwitch.ipAddress);
            Assert.Equal("", loaded.wemoIp);
            Assert.Equal("127.0.0.3:81", loaded.blueIris.ipAndPort);
            Assert.Equal("c2VjcmV0", loaded.blueIris.password);
            DashItem item = loaded.items.Single();
            // The log name is the MAC with its dashes removed: 74-C2-46-12-34-56 gives
            // ButtonLog_74C246123456.txt in the data folder.
            Assert.Equal(dir + "ButtonLog_74C246123456.txt", item.logFile);
            // Actions come back ordered by seq, even though seq 2 was added first.
            Assert.Equal(new[] { "first", "second" }, item.actions.Select(a => a.description));
            Assert.Equal(1, item.actions[1].fireOnPress);
            Assert.Equal("00:00", item.actions[1].startHour);
            Assert.Equal("23:59", item.actions[1].endHour);
            Directory.Delete(dir, true);
        }

        static DashAction Step(int press, int seq, string description)
        {
            return new DashAction() { fireOnPress = press, seq = seq, description = description, actCommand = "x" };
        }

        [Fact]
        public void PressNumberingCyclesThroughPressGroups()
        {
            DashItem di = new DashItem("74-C2-46-00-00-01");
            di.actions.Add(Step(1, 1, "a"));
            di.actions.Add(Step(2, 1, "b"));
            DateTime t = DateTime.Now;
            List<int> numbers = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                di.RegisterPress(t.AddSeconds(i));
                numbers.Add(di.lastPressNumber);
            }
            // With steps on presses 1 and 2 the cycle is two presses long, so three presses are
            // numbered 1, 2, 1.
            Assert.Equal(new[] { 1, 2, 1 }, numbers);
            Assert.Equal(2, di.maxPressesChecked);
            Assert.Equal(3, di.timesPressed);
            Assert.Equal(t.AddSeconds(2), di.lastPress);

            // Once the press-2 step is gone the cycle shrinks back to one press.
            di.actions.RemoveAt(1);
            di.RegisterPress(t.AddSeconds(3));
            di.RegisterPress(t.AddSeconds(4));
            // maxPressesChecked follows the current actions, so it drops from 2 to 1 on the next
            // presses.
            Assert.Equal(1, di.lastPressNumber);
            Assert.Equal(1, di.maxPressesChecked);
        }

        [Fact]
        public void SequencesRenumberAndMove()
        {
            DashItem di = new DashItem("74-C2-46-00-00-02");
            di.actions.Add(Step(1, 9, "c"));
            di.actions.Add(Step(1, 5, "b"));
            di.actions.Add(Step(2, 7, "x"));
            di.actions.Add(Step(1, 2, "a"));
            // Renumbering works per press group in seq order: press 1 seqs 2, 5, 9 become 1, 2, 3,
            // and the lone press 2 step becomes 1.
            di.RenumberSequences();
            Assert.Equal(new[] { "a1", "b2", "c3", "x1" },
                di.actions.OrderBy(a => a.fireOnPress).ThenBy(a => a.seq).Select(a => a.description + a.seq));
            // GetNextSeq is one past the group's highest seq, and 1 for a press with no steps.
            Assert.Equal(4, di.GetNextSeq(1));
            Assert.Equal(2, di.GetNextSeq(2));
            Assert.Equal(1, di.GetNextSeq(3));

            DashAction c = di.actions.First(a => a.description == "c");
            di.MoveActionUp(c);
            // The list now reads a, c, b, x, so RenumberSequences had also put the list into press
            // and seq order before c moved one place up.
            Assert.Equal(new[] { "a", "c", "b", "x" }, di.actions.Select(a => a.description));
            // Moving the first step up changes nothing; its seq stays 1.
            di.MoveActionUp(di.actions[0]);
            Assert.Equal(1, di.actions[0].seq);
            di.MoveActionDown(di.actions[0]);
            Assert.Equal(new[] { "c", "a", "b", "x" }, di.actions.Select(a => a.description));
        }

        [Fact]
        public void ValidateActionsReportsEachProblem()
        {
            DashItem di = new DashItem("74-C2-46-00-00-03") { name = "Btn" };
            di.actions.Add(new DashAction() { seq = 1, actCommand = "" });
            di.actions.Add(new DashAction() { seq = 2, actionType = "Pause", pauseSeconds = 0 });
            di.actions.Add(new DashAction() { seq = 3, actionType = "Hue Lighting", hueType = "Light", hueItemId = "", hueState = "Set Color", hueGamut = "" });
            di.actions.Add(new DashAction() { seq = 4, actionType = "Hue Lighting", hueType = "Scene", hueItemId = "" });
            di.actions.Add(new DashAction() { seq = 5 });
            // Messages are separated by NewLine; empty entries are dropped so a trailing separator
            // adds no element.
            string[] problems = di.ValidateActions().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // Expects one line per problem in step order, each prefixed with the button name and
            // seq. Seq 3 gives two lines, and the step with no type gets the same Command missing
            // message as seq 1.
            Assert.Equal(new[] {
                "Btn, Seq 1: >> Command missing!",
                "Btn, Seq 2: >> Pause is set to zero seconds!",
                "Btn, Seq 3: No Hue item selected!",
                "Btn, Seq 3: >> Missing Hue color!",
                "Btn, Seq 5: >> Command missing!" }, problems);

            DashItem ok = new DashItem("74-C2-46-00-00-04");
            ok.actions.Add(new DashAction() { actCommand = "/bin/true" });
            Assert.Equal("", ok.ValidateActions());

            // a save keeps the problems of every button, not just the last one's
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            Config config = new Config() { configFile = dir + "config.xml", dataDirectory = dir };
            config.items.Add(di);
            config.items.Add(ok);
            config.SaveConfig();
            // SaveConfig collects validationErrors across all items; the valid button adds
            // nothing, so the total equals di's own report.
            Assert.Equal(di.ValidateActions(), config.validationErrors);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SysProcHelpersGiveWhatCallersRead()
        {
            // The hex digest of abc is compared with its dashes removed.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", SysProc.GetMD5Hash("abc").Replace("-", ""));
            Assert.Equal("Lamp", SysProc.GetJsonValue("{\"name\":\"Lamp\",\"state\":{\"on\":true}}", "name"));
            // A missing key gives an empty string, not null.
            Assert.Equal("", SysProc.GetJsonValue("{\"state\":{}}", "name"));
            Assert.Equal("secret", SysProc.DecodeFrom64("c2VjcmV0"));
            Assert.Contains(SysProc.BuildMacManufacturerList(), m => m.macPrefix == "74-C2-46" && m.macMfg == "Amazon Technologies Inc.");
            // Loopback has no MAC address, so the result is empty.
            Assert.Equal("", SysProc.GetMacAddress("127.0.0.1"));
        }

        [Fact]
        public void CommandActionRunsTheProgram()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            SysProc.CommandAction(new DashAction() { actCommand = "/usr/bin/touch", actParameters = "made.txt", actWorkingPath = dir });
            string made = Path.Combine(dir, "made.txt");
            // Polled for up to 5 s (50 × 100 ms), since the started program may still be running
            // when CommandAction returns.
            for (int i = 0; i < 50 && !File.Exists(made); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(made));
            Directory.Delete(dir, true);
        }
    }
}
