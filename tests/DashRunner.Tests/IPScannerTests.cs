// Tests for the small working replacement of the NetUtils scanner library (stubs/NetUtils).
// They only ever ping loopback addresses 127.0.0.x, never a real network.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using NetUtils;
using Xunit;

namespace DashRunner.Tests
{
    public class IPScannerTests
    {
        /// <summary>
        /// Upper bound on each wait for OnStopScan, so a scanner that never stops fails its test
        /// after 30 seconds instead of hanging the run.
        /// </summary>
        private static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);

        // Records the events a scanner raises, in order, as "start", "found 127.0.0.1", ...
        private sealed class Recorder
        {
            /// <summary>
            /// Events is also the lock object that guards Totals, because the scanner's handlers
            /// may run on other threads while the test thread reads.
            /// </summary>
            public readonly List<string> Events = new List<string>();
            public readonly List<ulong> Totals = new List<ulong>();
            /// <summary>
            /// Set by the OnStopScan handler; each test waits on it before reading the recorded
            /// events.
            /// </summary>
            public readonly ManualResetEventSlim Stopped = new ManualResetEventSlim();

            public Recorder(IPScanner scanner)
            {
                scanner.OnStartScan += s => Add("start");
                scanner.OnAliveHostFound += (s, host) => Add("found " + host.Address);
                // Only the total is kept, under the same lock as Events, so Snapshot and the
                // Totals checks see a consistent pair.
                scanner.OnScanProgressUpdate += (s, address, progress, total) => { lock (Events) Totals.Add(total); };
                scanner.OnStopScan += s => { Add("stop"); Stopped.Set(); };
            }

            private void Add(string e) { lock (Events) Events.Add(e); }

            /// <summary>
            /// Copies under the lock so the assertions work on a list no handler can still change.
            /// </summary>
            public List<string> Snapshot() { lock (Events) return new List<string>(Events); }
        }

        private static IPScanRange Loopback(int first, int last)
        {
            return new IPScanRange(IPAddress.Parse("127.0.0." + first), IPAddress.Parse("127.0.0." + last));
        }

        [Fact]
        public void SweepOfSixLoopbackAddressesFindsAllSixInOrder()
        {
            var scanner = new IPScanner(64, 2, false, 1500, 32, false, 32);
            var rec = new Recorder(scanner);

            scanner.Start(Loopback(1, 6));

            Assert.True(rec.Stopped.Wait(Patience), "OnStopScan was not raised");
            List<string> events = rec.Snapshot();
            Assert.Equal("start", events.First());
            Assert.Equal("stop", events.Last());
            // Eight is one start, six found and one stop, so a host reported twice would change
            // the count.
            Assert.Equal(8, events.Count);
            // The six found events are sorted before comparing, so only start being first and stop
            // being last is checked, not the order among the hosts.
            var found = events.Skip(1).Take(6).OrderBy(e => e).ToList();
            Assert.Equal(Enumerable.Range(1, 6).Select(i => "found 127.0.0." + i).ToList(), found);

            Assert.Equal(6, scanner.AliveHosts.Count);
            Assert.Equal(
                Enumerable.Range(1, 6).Select(i => "127.0.0." + i).ToList(),
                scanner.AliveHosts.Select(h => h.Address.ToString()).OrderBy(a => a).ToList());
            lock (rec.Events)
            {
                // One progress update per address, and each reports the range size, six.
                Assert.Equal(6, rec.Totals.Count);
                Assert.All(rec.Totals, t => Assert.Equal(6ul, t));
            }
        }

        [Fact]
        public void StopFromHandlerEndsTheSweepEarly()
        {
            // One host at a time, and Stop as soon as the first host answers.
            var scanner = new IPScanner(1, 2, false, 1500, 32, false, 32);
            var rec = new Recorder(scanner);
            // Subscribed after the Recorder, so the first host's found event is recorded before
            // this handler stops the scanner.
            scanner.OnAliveHostFound += (s, host) => s.Stop(false);

            scanner.Start(Loopback(1, 254));

            Assert.True(rec.Stopped.Wait(Patience), "OnStopScan was not raised");
            Assert.Equal(new[] { "start", "found 127.0.0.1", "stop" }, rec.Snapshot());
            Assert.Single(scanner.AliveHosts);
        }
    }
}
