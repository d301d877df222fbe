using System;
using System.IO;
using System.Net;
using Xunit;

// Form1 keeps its Config in a static field and Mono's Windows Forms wants one UI thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DashRunner.Tests
{
    /// <summary>
    /// One stand-in (stubs/StandIn) for the whole test run, on free loopback ports, set as the
    /// default web proxy so the fixed https hosts in the code reach it.
    /// </summary>
    public static class StandInHost
    {
        static readonly Lazy<StandIn.Server> server = new Lazy<StandIn.Server>(() =>
        {
            string updateDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(updateDir);
            File.WriteAllText(Path.Combine(updateDir, "updated.txt"), "new");
            StandIn.Server s = new StandIn.Server(new StandIn.Options() { Port = 0, WemoPort = 0, UpdateDir = updateDir, Log = TextWriter.Null });
            s.Start();
            WebRequest.DefaultWebProxy = new WebProxy(string.Format("http://127.0.0.1:{0}", s.Port));
            return s;
        });

        public static StandIn.Server Server { get { return server.Value; } }

        public static string Address { get { return string.Format("127.0.0.1:{0}", Server.Port); } }
    }
}
