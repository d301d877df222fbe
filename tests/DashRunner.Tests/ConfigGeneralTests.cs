// Drives the real ConfigGeneral form: the check box is ticked through its private field and OK is
// invoked by reflection, so the registry Run value is written by Config.SaveConfig as in the
// program. No MessageBox is reachable on this path.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DashRunner.Tests
{
    // Other tests call Config.SaveConfig, which removes the Run value when startWithWindows is
    // false; running this collection on its own keeps them from racing with the checks below.
    [CollectionDefinition("RunKey", DisableParallelization = true)]
    public class RunKeyCollection
    {
    }

    [Collection("RunKey")]
    public class ConfigGeneralTests
    {
        private const string RunKeyPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";

        private static T Field<T>(ConfigGeneral form, string name)
        {
            return (T)typeof(ConfigGeneral).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static void ClickOk(ConfigGeneral form)
        {
            typeof(ConfigGeneral).GetMethod("btnOk_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { form, EventArgs.Empty });
        }

        private static object ReadRunValue()
        {
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(RunKeyPath))
            {
                return run.GetValue("DashRunner");
            }
        }

        [Fact]
        public void OkWritesTheRunValueAndOkUntickedClearsIt()
        {
            // Under Mono the Run key has to exist before SaveConfig opens it for writing.
            Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"));
            object before = ReadRunValue();
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            Config config = new Config() { configFile = Path.Combine(dir, "config.xml") };
            try
            {
                ConfigGeneral cg = new ConfigGeneral(config);
                Assert.False(Field<CheckBox>(cg, "chkStartWithWindows").Checked);
                Field<CheckBox>(cg, "chkStartWithWindows").Checked = true;
                Field<CheckBox>(cg, "chkAutoStartRunning").Checked = true;
                ClickOk(cg);

                Assert.True(config.startWithWindows);
                Assert.True(config.autoStartRunning);
                Assert.False(config.minimizeToTray);
                Assert.NotNull(ReadRunValue());
                Assert.Equal(Application.ExecutablePath, ReadRunValue());
                Assert.Contains("<startWithWindows>true</startWithWindows>", File.ReadAllText(config.configFile));

                cg = new ConfigGeneral(config);
                Assert.True(Field<CheckBox>(cg, "chkStartWithWindows").Checked);
                Assert.True(Field<CheckBox>(cg, "chkAutoStartRunning").Checked);
                Field<CheckBox>(cg, "chkStartWithWindows").Checked = false;
                ClickOk(cg);

                Assert.False(config.startWithWindows);
                Assert.True(config.autoStartRunning);
                Assert.Null(ReadRunValue());
                Assert.Contains("<startWithWindows>false</startWithWindows>", File.ReadAllText(config.configFile));
            }
            finally
            {
                // Puts back whatever value was there before the test.
                if (before != null)
                {
                    using (RegistryKey run = Registry.CurrentUser.OpenSubKey(RunKeyPath, true))
                    {
                        run.SetValue("DashRunner", before);
                    }
                }
                Directory.Delete(dir, true);
            }
        }
    }
}
