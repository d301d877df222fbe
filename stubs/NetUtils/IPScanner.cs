// NetUtils: a small working replacement for the outside NetUtils scanner library, written from
// DashRunner's calls: a real ICMP ping sweep of an address range on background threads.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;

namespace NetUtils
{
    /// <summary>
    /// Pings every address of a range, concurrency hosts at a time. Events come from background
    /// threads, one at a time, so UI callers BeginInvoke: OnStartScan, then OnAliveHostFound and
    /// OnScanProgressUpdate per host, OnRestartScan between passes when continuous, OnStopScan last.
    /// </summary>
    public class IPScanner
    {
        public delegate void AliveHostFoundDelegate(IPScanner scanner, IPScanHostState host);
        public delegate void ScanStateChangeDelegate(IPScanner scanner);
        public delegate void ScanProgressUpdateDelegate(IPScanner scanner, IPAddress currentAddress, ulong progress, ulong total);

        public event AliveHostFoundDelegate OnAliveHostFound;
        public event ScanStateChangeDelegate OnStartScan;
        public event ScanStateChangeDelegate OnStopScan;
        public event ScanStateChangeDelegate OnRestartScan;
        public event ScanProgressUpdateDelegate OnScanProgressUpdate;

        private readonly int concurrency;
        private readonly int pingsPerHost;
        private readonly bool continuous;
        private readonly int timeout;
        private readonly PingOptions options;
        private readonly byte[] buffer;
        private readonly object eventLock = new object();
        private readonly List<IPScanHostState> aliveHosts = new List<IPScanHostState>();
        private volatile bool stopRequested;
        private Thread thread;

        public IPScanner(int concurrency, int pingsPerHost, bool continuous, int timeout, int ttl, bool dontFragment, int bufferSize)
        {
            this.concurrency = concurrency;
            this.pingsPerHost = pingsPerHost;
            this.continuous = continuous;
            this.timeout = timeout;
            options = new PingOptions(ttl, dontFragment);
            buffer = new byte[bufferSize];
        }

        /// <summary>
        /// The hosts that answered in the current or last pass (a copy).
        /// </summary>
        public List<IPScanHostState> AliveHosts
        {
            get { lock (eventLock) return new List<IPScanHostState>(aliveHosts); }
        }

        /// <summary>
        /// Returns at once; the sweep runs on a background thread.
        /// </summary>
        public void Start(IPScanRange range)
        {
            stopRequested = false;
            thread = new Thread(() => Run(range)) { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// No further address is pinged; with wait, returns once OnStopScan has been raised.
        /// </summary>
        public void Stop(bool wait)
        {
            stopRequested = true;
            Thread running = thread;
            if (wait && running != null && running != Thread.CurrentThread)
                running.Join();
        }

        private void Run(IPScanRange range)
        {
            Raise(() => OnStartScan?.Invoke(this));
            while (true)
            {
                Sweep(range);
                if (!continuous || stopRequested)
                    break;
                Raise(() => OnRestartScan?.Invoke(this));
            }
            Raise(() => OnStopScan?.Invoke(this));
        }

        private void Sweep(IPScanRange range)
        {
            ulong total = range.Count;
            long next = -1;
            long done = 0;
            lock (eventLock) aliveHosts.Clear();
            List<Thread> workers = new List<Thread>();
            for (int i = 0; i < concurrency && (ulong)i < total; i++)
            {
                Thread worker = new Thread(() =>
                {
                    using (Ping ping = new Ping())
                    {
                        long index;
                        while (!stopRequested && (ulong)(index = Interlocked.Increment(ref next)) < total)
                        {
                            IPAddress address = range.AddressAt((ulong)index);
                            if (Answers(ping, address))
                            {
                                IPScanHostState host = new IPScanHostState(address);
                                Raise(() => { aliveHosts.Add(host); OnAliveHostFound?.Invoke(this, host); });
                            }
                            ulong progress = (ulong)Interlocked.Increment(ref done);
                            Raise(() => OnScanProgressUpdate?.Invoke(this, address, progress, total));
                        }
                    }
                }) { IsBackground = true };
                workers.Add(worker);
                worker.Start();
            }
            workers.ForEach(w => w.Join());
        }

        private bool Answers(Ping ping, IPAddress address)
        {
            for (int i = 0; i < pingsPerHost && !stopRequested; i++)
            {
                try
                {
                    if (ping.Send(address, timeout, buffer, options).Status == IPStatus.Success)
                        return true;
                }
                catch (Exception)
                {
                    // Mono throws a SocketException (not a PingException) for the broadcast
                    // address: no answer.
                }
            }
            return false;
        }

        private void Raise(Action raise)
        {
            lock (eventLock) raise();
        }
    }
}
