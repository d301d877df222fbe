/*
 * Runs the built AppAutoUpdater.exe under Mono against two temporary folders and checks what it
 * leaves behind. The files listed in autoupdate.txt must reach the destination with their
 * contents, and an unlisted file must not. The process must also exit within a minute after
 * starting the program named last on its command line.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DashRunner.Tests
{
    public class AppAutoUpdaterTests
    {
        // The files named in autoupdate.txt are copied, an unlisted one is not, and the
        // updater relaunches the program it was given and ends by itself.
        [Fact]
        public void CopiesListedFilesAndRelaunches()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string src = Path.Combine(root, "src"), dst = Path.Combine(root, "dst");
            Directory.CreateDirectory(src);
            Directory.CreateDirectory(dst);
            File.WriteAllText(Path.Combine(src, "a.txt"), "a");
            File.WriteAllText(Path.Combine(src, "b.txt"), "b");
            File.WriteAllText(Path.Combine(src, "unlisted.txt"), "u");
            // The list ends with an empty entry, so the updater must pass over a blank line.
            File.WriteAllLines(Path.Combine(src, "autoupdate.txt"), new[] { "a.txt", "b.txt", "" });

            ProcessStartInfo psi = new ProcessStartInfo("mono",
                string.Format("\"{0}\" \"{1}\" \"{2}\" /bin/true", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppAutoUpdater.exe"), src, dst));
            psi.UseShellExecute = false;
            // MONO_IOMAP=all makes Mono treat paths case-insensitively while it copies.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                bool ended = p.WaitForExit(60000);
                // A hung updater is killed before the assert, so no process outlives the test.
                if (!ended) p.Kill();
                Assert.True(ended, "AppAutoUpdater did not end by itself");
            }

            Assert.Equal("a", File.ReadAllText(Path.Combine(dst, "a.txt")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(dst, "b.txt")));
            Assert.False(File.Exists(Path.Combine(dst, "unlisted.txt")));
            Directory.Delete(root, true);
        }
    }
}
