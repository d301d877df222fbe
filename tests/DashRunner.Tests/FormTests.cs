/*
 * Drives a real Form1 on the test thread, reaching its private fields and methods by reflection.
 * WithForm sets the data folder's config.xml aside, lets Form1 create its own, and restores the
 * original afterwards. PumpUntil runs the message loop until a condition holds. The tests cover
 * first start, the update check, average press time from a log, the idle watch loop, and one press
 * through every step type against StandInHost.Server, whose Devices record what each request
 * changed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DashRunner.Tests
{
    /// <summary>
    /// The main window, through the real Form1 (its data folder's config.xml is set aside
    /// for each test and put back).
    /// </summary>
    public class FormTests
    {
        /// <summary>
        /// Covers public and private, instance and static members, so one set of flags finds any
        /// field or method.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        static object Field(object form, string name) { return typeof(Form1).GetField(name, Any).GetValue(form); }

        static void SetField(object form, string name, object value) { typeof(Form1).GetField(name, Any).SetValue(form, value); }

        static void Call(object form, string name, params object[] args) { typeof(Form1).GetMethod(name, Any).Invoke(form, args); }

        /// <summary>
        /// _config is read with a null target, which reflection allows only for a static field, so
        /// every Form1 shares it.
        /// </summary>
        static Config FormConfig { get { return (Config)Field(null, "_config"); } }

        static string ConfigFile { get { return Path.Combine(new CommonApplicationData("DashRunner", "Data").ToString(), "config.xml"); } }

        static void WithForm(Action<Form1> use)
        {
            // The existing config is copied aside, replacing any old .kept file, and then deleted
            // so Form1 starts with none.
            string kept = ConfigFile + ".kept";
            if (File.Exists(ConfigFile))
                File.Copy(ConfigFile, kept, true);
            File.Delete(ConfigFile);
            try
            {
                using (Form1 form = new Form1())
                    use(form);
            }
            finally
            {
                // The test's config is always removed; the original is moved back only if one was
                // kept.
                File.Delete(ConfigFile);
                if (File.Exists(kept))
                    File.Move(kept, ConfigFile);
            }
        }

        static bool PumpUntil(Func<bool> done)
        {
            // Runs up to 300 rounds of DoEvents and a 100 ms sleep, about 30 s; DoEvents runs
            // queued window messages so work posted to the UI thread can finish.
            for (int i = 0; i < 300 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            return done();
        }

        // No config.xml yet; Form1 writes one and binds the buttons it reads back.
        [Fact]
        public void FirstStartWritesAndLoadsConfig()
        {
            WithForm(form =>
            {
                Assert.True(File.Exists(ConfigFile));
                Assert.Empty(FormConfig.items);
                // The grid is bound to the very items list of the loaded config.
                Assert.Same(FormConfig.items, ((DataGridView)Field(form, "dgvButtons")).DataSource);
            });
        }

        // Newer release notes on the download server show "Update Available".
        [Fact]
        public void NewerReleaseNotesShowUpdate()
        {
            // The server's port is checked before the form exists, since the update check starts
            // with the form itself.
            Assert.NotEqual(0, StandInHost.Server.Port);
            WithForm(form =>
            {
                ToolStripButton update = (ToolStripButton)Field(form, "tsbUpdate");
                Assert.True(PumpUntil(() => update.Available));
            });
        }

        [Fact]
        public void AverageTimeBetweenPressesFromLog()
        {
            string log = Path.GetTempFileName();
            // Gaps of 60 and 150 minutes average 105 minutes, shown as 1 Hrs 45 Min.
            File.WriteAllLines(log, new[] { "2026-01-01 10:00:00 Press 1 of 1", "2026-01-01 11:00:00 Press 1 of 1", "2026-01-01 13:30:00 Press 1 of 1" });
            WithForm(form =>
            {
                SetField(form, "_currentDashItem", new DashItem("00-00-00-00-aa-01") { logFile = log });
                // DoWork is then called directly on this thread with null sender and args, with
                // bwAvgTime holding a fresh BackgroundWorker.
                SetField(form, "bwAvgTime", new BackgroundWorker());
                Call(form, "bwAvgTime_DoWork", null, null);
                Assert.Equal("1 Hrs 45 Min", Field(form, "_avgButtonTime"));
            });
            File.Delete(log);
        }

        // While every button is inside its ignore window the watch loop gives the window back.
        [Fact]
        public void ProcessingWaitsWhileNoButtonIsDue()
        {
            WithForm(form =>
            {
                // Setting ignoreUntil an hour ahead keeps the only button from being due for the
                // whole test.
                FormConfig.items.Add(new DashItem("AA-BB-CC-DD-EE-01") { ipAddress = "127.0.0.1", enabled = true, ignoreUntil = DateTime.Now.AddHours(1) });
                Stopwatch watch = Stopwatch.StartNew();
                // The timer clears _isRunning after 5 s from a pool thread; if
                // ToggleRunningState(true) only returns then, the elapsed time fails the check
                // below.
                using (new System.Threading.Timer(_ => SetField(form, "_isRunning", false), null, 5000, Timeout.Infinite))
                    Call(form, "ToggleRunningState", true);
                Assert.True(watch.ElapsedMilliseconds < 5000, "the watch loop held the UI thread");
                Call(form, "ToggleRunningState", false);
                long stopped = watch.ElapsedMilliseconds;
                // Messages are pumped for another 500 ms after stopping, so the loop can wind down
                // before the form is disposed.
                PumpUntil(() => watch.ElapsedMilliseconds > stopped + 500);
            });
        }

        // A simulated press runs one step of every type against the stand-in.
        [Fact]
        public void TestRunRunsEveryStepType()
        {
            StandIn.Devices devices = StandInHost.Server.Devices;
            // Devices is locked because the server's threads use the same object; formuser is
            // added so it matches config.hueBridge.hueUser.
            lock (devices) devices.HueUsers.Add("formuser");
            string made = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            WithForm(form =>
            {
                Config config = FormConfig;
                config.hueBridge.hueBridgeIp = StandInHost.Address;
                config.hueBridge.hueUser = "formuser";
                config.wemoSwitch.ipAddress = "127.0.0.1";
                config.wemoSwitch.port = StandInHost.Server.WemoPort.ToString();
                config.blueIris.ipAndPort = StandInHost.Address;
                config.blueIris.userName = "admin";
                config.blueIris.password = SysProc.EncodeTo64("secret");
                config.iftttMakerChannel.iftttMakerKey = "formkey";
                config.nestThermostat.authState = "state";
                // A Nest token and status are fetched before the run, as the Away step is later
                // checked on structure s1.
                config.nestThermostat.GetAccessToken("1234");
                config.nestThermostat.GetStatus();
                string wemoBefore;
                // The WeMo state is saved so Toggle is judged by a change, not by a fixed value.
                lock (devices) wemoBefore = devices.WemoBinaryState;

                DashItem di = new DashItem("00-00-00-00-aa-02") { name = "Virtual" };
                di.actions.Add(new DashAction() { seq = 1, actionType = "Run a Program", actCommand = "/usr/bin/touch", actParameters = made });
                di.actions.Add(new DashAction() { seq = 2, actionType = "REST Request", restReq = new RestReq() { address = "http://" + StandInHost.Address + "/hook", method = "POST", body = "hello" } });
                di.actions.Add(new DashAction() { seq = 3, actionType = "IFTTT Trigger", iftttEvent = "d6event", iftttValue1 = "v1" });
                di.actions.Add(new DashAction() { seq = 4, actionType = "Blue Iris", biCommand = "Set Profile", biItemId = "Night" });
                di.actions.Add(new DashAction() { seq = 5, actionType = "Nest Thermostat", nestState = "Away" });
                di.actions.Add(new DashAction() { seq = 6, actionType = "WeMo Switch", wemoState = "Toggle" });
                di.actions.Add(new DashAction() { seq = 7, actionType = "Hue Lighting", hueType = "Light", hueItemId = "1", hueState = "Set Color", hueGamut = "[0.675,0.322]", hueBrightness = 100 });
                di.actions.Add(new DashAction() { seq = 8, actionType = "Pause", pauseSeconds = 1 });
                di.RegisterPress(DateTime.Now);

                Call(form, "RunActionSequence", di, true);
                TextBox log = (TextBox)Field(form, "txtLog");
                // The sequence completes apart from the test's own calls, so messages are pumped
                // until its closing log line appears; the log text serves as the failure message.
                Assert.True(PumpUntil(() => log.Text.Contains("Sequence complete.")), log.Text);

                Assert.True(File.Exists(made));
                Assert.Equal("200", di.actions[1].restReq.responseStatusCode);
                Assert.Contains("hello", di.actions[1].restReq.responseBody);
                Assert.Contains("Pausing for 1 seconds...", log.Text);
                lock (devices)
                {
                    Assert.Contains(devices.IftttTriggers, t => t.Event == "d6event" && t.Key == "formkey");
                    // Blue Iris profiles are set by name and recorded by their index.
                    Assert.Equal(devices.BiProfiles.IndexOf("Night"), devices.BiProfile);
                    Assert.Equal("away", (string)devices.NestStructures["s1"]["away"]);
                    Assert.NotEqual(wemoBefore, devices.WemoBinaryState);
                    Assert.Equal(100, (int)devices.HueLights["1"]["state"]["bri"]);
                    // Brightness 100 and x 0.675 come straight from hueBrightness and hueGamut of
                    // step 7.
                    Assert.Equal(0.675, (double)devices.HueLights["1"]["state"]["xy"][0]);
                }
            });
            File.Delete(made);
        }
    }
}
