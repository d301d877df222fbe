using System.Linq;
using Xunit;

namespace DashRunner.Tests
{
    /// <summary>
    /// Each service class as Form1 calls it, against the stand-in.
    /// </summary>
    public class ServiceTests
    {
        [Fact]
        public void HueListsAndToggle()
        {
            lock (StandInHost.Server.Devices) StandInHost.Server.Devices.HueUsers.Add("hueuser");
            HueBridge bridge = new HueBridge() { hueBridgeIp = StandInHost.Address, hueUser = "hueuser" };
            bridge.BuildHueItemLists("lights");
            bridge.BuildHueItemLists("groups");
            Assert.Equal(new[] { "Hall lamp", "Desk lamp", "Porch light", "(All)" }, bridge.lights.Select(l => l.name));
            Assert.Equal("(All)", bridge.groups.Last().name);

            // Kept and reused later as the query for GetHueState on light 2.
            DashAction on = new DashAction() { actionType = "Hue Lighting", hueType = "Light", hueItemId = "2", hueState = "On" };
            bridge.HueCommand(on);
            Assert.Equal("On", bridge.GetHueState(on));
            // Toggle from On gives Off; this action has no actionType, and the call still works.
            bridge.HueCommand(new DashAction() { hueType = "Light", hueItemId = "2", hueState = "Toggle" });
            Assert.Equal("Off", bridge.GetHueState(on));

            // a scene is recalled through group 0 and turns the scene's lights on
            lock (StandInHost.Server.Devices)
                foreach (string id in new[] { "1", "2" })
                    StandInHost.Server.Devices.HueLights[id]["state"]["on"] = false;
            // After both lights are set off, recalling scene abc123 must turn lights 1 and 2 on
            // again.
            bridge.HueCommand(new DashAction() { hueType = "Scene", hueItemId = "abc123", hueState = "On" });
            lock (StandInHost.Server.Devices)
                Assert.All(new[] { "1", "2" }, id => Assert.True((bool)StandInHost.Server.Devices.HueLights[id]["state"]["on"]));

            // An unknown user gives an empty list rather than an exception.
            HueBridge stranger = new HueBridge() { hueBridgeIp = StandInHost.Address, hueUser = "nobody" };
            stranger.BuildHueItemLists("lights");
            Assert.Empty(stranger.lights);
        }

        [Fact]
        public void WeMoSetStateThenStatus()
        {
            WeMoSwitch wemo = new WeMoSwitch() { ipAddress = "127.0.0.1", port = StandInHost.Server.WemoPort.ToString() };
            wemo.TurnOn();
            Assert.Equal("1", wemo.binaryState);
            // A non-empty name after TurnOn shows that the call also fills in the device name.
            Assert.NotEqual("", wemo.name);
            wemo.ToggleState();
            // The "0" checked next comes from GetStatus, so the toggle is confirmed by a fresh
            // read.
            wemo.GetStatus();
            Assert.Equal("0", wemo.binaryState);

            // a refused state leaves its error, and the next good call clears it
            wemo.SetState("2");
            Assert.NotEqual("", wemo.lastError);
            wemo.SetState("1");
            Assert.Equal("", wemo.lastError);
        }

        [Fact]
        public void BlueIrisLoginAndCommands()
        {
            // The password field holds the base64 form from SysProc.EncodeTo64; the wrong one
            // makes Login return false.
            BlueIris wrong = new BlueIris() { ipAndPort = StandInHost.Address, userName = "admin", password = SysProc.EncodeTo64("nope") };
            Assert.False(wrong.Login());

            BlueIris bi = new BlueIris() { ipAndPort = StandInHost.Address, userName = "admin", password = SysProc.EncodeTo64("secret") };
            Assert.True(bi.Login());
            Assert.Contains("Away", bi.profiles);
            Assert.True(bi.Command("camlist", "", "", false));
            Assert.NotEmpty(bi.cameras);
            Assert.True(bi.Command("status", "profile", bi.profiles.IndexOf("Away").ToString(), true));
            lock (StandInHost.Server.Devices) Assert.Equal(bi.profiles.IndexOf("Away"), StandInHost.Server.Devices.BiProfile);
        }

        [Fact]
        public void IftttTriggerNeedsKey()
        {
            IFTTTMakerChannel noKey = new IFTTTMakerChannel();
            noKey.Trigger("ev", "", "", "");
            // With no key, Trigger leaves this exact message in lastResponse.
            Assert.Equal("ERROR: Missing Maker Key", noKey.lastResponse);

            IFTTTMakerChannel maker = new IFTTTMakerChannel("key1");
            maker.Trigger("lights_on", "", "two", "");
            Assert.Contains("lights_on", maker.lastResponse);
            lock (StandInHost.Server.Devices)
            {
                StandIn.IftttTrigger t = StandInHost.Server.Devices.IftttTriggers.Last();
                Assert.Equal("key1", t.Key);
                Assert.Equal("two", (string)t.Values["value2"]);
                Assert.Null(t.Values["value1"]);
            }
        }

        [Fact]
        public void NestTokenStatusAwayAndTargets()
        {
            StandInHost.Server.ToString();
            NestThermostat nest = new NestThermostat() { authState = "state1" };
            // The authState "state1" and code "1234" are exchanged for a non-empty access token.
            nest.GetAccessToken("1234");
            Assert.NotEqual("", nest.accessToken);
            nest.GetStatus();
            Assert.Equal("s1", nest.structureId);
            Assert.Equal("t1", nest.thermostatId);
            Assert.Equal("heat-cool", nest.hvac_mode);

            nest.SetAwayState(true);
            // In heat-cool mode the two numbers set the low and high targets, 66 and 77.
            nest.SetTargetTemperature(66, 77);
            nest.GetStatus();
            Assert.Equal("away", nest.away);
            Assert.Equal(66, nest.target_temperature_low_f);
            Assert.Equal(77, nest.target_temperature_high_f);

            nest.hvac_mode = "heat";
            // In heat mode the same call sets only targetTemperature to 70; the high target keeps
            // 77, so 90 is not applied.
            nest.SetTargetTemperature(70, 90);
            nest.SetAwayState(false);
            nest.GetStatus();
            Assert.Equal(70, nest.targetTemperature);
            Assert.Equal(77, nest.target_temperature_high_f);
            Assert.Equal("home", nest.away);

            // away read by GetStatus, then home and away again: both send their PUT
            nest.SetAwayState(true);
            nest.GetStatus();
            nest.SetAwayState(false);
            nest.SetAwayState(true);
            lock (StandInHost.Server.Devices)
                Assert.Equal("away", (string)StandInHost.Server.Devices.NestStructures["s1"]["away"]);

            // a refused token is reported in lastError instead of thrown
            NestThermostat revoked = new NestThermostat() { authState = "state2", accessToken = "revoked" };
            revoked.GetStatus();
            Assert.StartsWith("ERROR:", revoked.lastError);
        }
    }
}
