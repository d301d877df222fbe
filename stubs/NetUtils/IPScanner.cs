// NetUtils: a small working replacement for the NetUtils scanner library.
// Sweeps an IPv4 range with real ICMP pings (System.Net.NetworkInformation.Ping) on a
// background thread and reports live hosts through events.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;

namespace NetUtils
{
    /// <summary>
    /// Pings every address of an <see cref="IPScanRange"/>. <see cref="Start"/> returns at once;
    /// the sweep runs on a background thread, and every event is raised from that thread or from
    /// one of its ping workers (never two events at the same time), so UI callers must marshal
    /// with BeginInvoke. Order of events: OnStartScan, then OnAliveHostFound (once per address
    /// per Start) and OnScanProgressUpdate (once per address probed), then OnRestartScan between
    /// passes when continuous, and OnStopScan last, once per Start, also after a Stop.
    /// </summary>
    public class IPScanner
    {
        public delegate void AliveHostFoundDelegate(IPScanner scanner, IPScanHostState host);
        public delegate void ScanStateChangeDelegate(IPScanner scanner);
        public delegate void ScanProgressUpdateDelegate(IPScanner scanner, IPAddress currentAddress, ulong progress, ulong total);

        /// <summary>A host answered for the first time since Start.</summary>
        public event AliveHostFoundDelegate OnAliveHostFound;
        /// <summary>A scan began (raised once per Start, before any other event).</summary>
        public event ScanStateChangeDelegate OnStartScan;
        /// <summary>The scan ended, because the range was done (not continuous) or Stop was called.</summary>
        public event ScanStateChangeDelegate OnStopScan;
        /// <summary>Continuous mode: a pass finished and the next one begins.</summary>
        public event ScanStateChangeDelegate OnRestartScan;
        /// <summary>One more address was probed: progress of total in this pass (1..total).</summary>
        public event ScanProgressUpdateDelegate OnScanProgressUpdate;

        private readonly int _concurrency;
        private readonly int _pingsPerHost;
        private readonly bool _continuous;
        private readonly int _timeout;
        private readonly int _ttl;
        private readonly bool _dontFragment;
        private readonly int _bufferSize;

        private readonly object _sync = new object();
        private readonly object _eventLock = new object();
        private readonly List<IPScanHostState> _alive = new List<IPScanHostState>();
        private Thread _thread;
        private volatile bool _stopRequested;

        // The scanner whose scan thread or ping worker the current thread is, if any.
        [ThreadStatic]
        private static IPScanner t_owner;

        /// <param name="concurrency">How many hosts are pinged at once.</param>
        /// <param name="pingsPerHost">How many tries a host gets before it counts as dead.</param>
        /// <param name="continuous">Sweep again and again until Stop is called.</param>
        /// <param name="timeout">Milliseconds to wait for each echo reply.</param>
        /// <param name="ttl">Time to live of the echo requests.</param>
        /// <param name="dontFragment">Set the don't-fragment flag on the echo requests.</param>
        /// <param name="bufferSize">Bytes of payload in each echo request.</param>
        public IPScanner(int concurrency, int pingsPerHost, bool continuous, int timeout, int ttl, bool dontFragment, int bufferSize)
        {
            if (concurrency < 1) throw new ArgumentOutOfRangeException("concurrency");
            if (pingsPerHost < 1) throw new ArgumentOutOfRangeException("pingsPerHost");
            if (timeout < 1) throw new ArgumentOutOfRangeException("timeout");
            if (ttl < 1) throw new ArgumentOutOfRangeException("ttl");
            if (bufferSize < 0) throw new ArgumentOutOfRangeException("bufferSize");
            _concurrency = concurrency;
            _pingsPerHost = pingsPerHost;
            _continuous = continuous;
            _timeout = timeout;
            _ttl = ttl;
            _dontFragment = dontFragment;
            _bufferSize = bufferSize;
        }

        /// <summary>
        /// Hosts that answered since the last Start, each address once, in the order found.
        /// A copy: safe to read from any thread while a scan runs.
        /// </summary>
        public List<IPScanHostState> AliveHosts
        {
            get { lock (_alive) return new List<IPScanHostState>(_alive); }
        }

        /// <summary>
        /// Starts sweeping the range on a background thread and returns at once. A scan still
        /// running is stopped first (waiting for its OnStopScan). Calling it from inside one of
        /// this scanner's own event handlers (on its own threads) throws InvalidOperationException.
        /// </summary>
        public void Start(IPScanRange range)
        {
            if (range == null) throw new ArgumentNullException("range");
            if (t_owner == this)
                throw new InvalidOperationException("Cannot start a scan from inside this scanner's own event handler.");
            lock (_sync)
            {
                if (_thread != null && _thread.IsAlive) Stop(true);
                _stopRequested = false;
                lock (_alive) _alive.Clear();
                _thread = new Thread(() => Run(range));
                _thread.IsBackground = true;
                _thread.Name = "NetUtils.IPScanner";
                _thread.Start();
            }
        }

        /// <summary>
        /// Ends the scan early. Pings already in flight finish (each takes at most the timeout),
        /// no new address is probed, and OnStopScan is raised from the background thread.
        /// </summary>
        /// <param name="waitForFinish">true: block until the background thread has raised
        /// OnStopScan and ended (skipped when called from this scanner's own event handler, which
        /// would wait on itself). false: only ask it to stop and return at once.</param>
        public void Stop(bool waitForFinish)
        {
            _stopRequested = true;
            Thread thread = _thread;
            if (waitForFinish && thread != null && t_owner != this)
                thread.Join();
        }

        private void Run(IPScanRange range)
        {
            t_owner = this;
            try
            {
                Raise(OnStartScan);
                while (true)
                {
                    Sweep(range);
                    if (!_continuous || _stopRequested) break;
                    Raise(OnRestartScan);
                }
            }
            finally
            {
                Raise(OnStopScan);
            }
        }

        private void Sweep(IPScanRange range)
        {
            ulong total = range.Count;
            long next = -1;
            long done = 0;
            int workerCount = (int)Math.Min((ulong)_concurrency, total);
            var workers = new Thread[workerCount];
            for (int i = 0; i < workerCount; i++)
            {
                workers[i] = new Thread(() =>
                {
                    t_owner = this;
                    using (var ping = new Ping())
                    {
                        while (!_stopRequested)
                        {
                            long index = Interlocked.Increment(ref next);
                            if ((ulong)index >= total) break;
                            IPAddress address = range.AddressAt((ulong)index);
                            PingReply reply = Probe(ping, address);
                            if (reply != null) Found(new IPScanHostState(address, reply.RoundtripTime));
                            ulong progress = (ulong)Interlocked.Increment(ref done);
                            RaiseProgress(address, progress, total);
                        }
                    }
                });
                workers[i].IsBackground = true;
                workers[i].Name = "NetUtils.IPScanner worker";
                workers[i].Start();
            }
            foreach (Thread worker in workers) worker.Join();
        }

        // Up to pingsPerHost echo requests; the first successful reply, or null.
        private PingReply Probe(Ping ping, IPAddress address)
        {
            byte[] buffer = new byte[_bufferSize];
            var options = new PingOptions(_ttl, _dontFragment);
            for (int attempt = 0; attempt < _pingsPerHost && !_stopRequested; attempt++)
            {
                try
                {
                    PingReply reply = ping.Send(address, _timeout, buffer, options);
                    if (reply.Status == IPStatus.Success) return reply;
                }
                // Mono throws a SocketException (not a PingException) for the broadcast address.
                catch (Exception e)
                {
                    Trace.WriteLine("NetUtils.IPScanner: ping " + address + " failed: " + e.Message);
                }
            }
            return null;
        }

        private void Found(IPScanHostState host)
        {
            lock (_alive)
            {
                foreach (IPScanHostState known in _alive)
                    if (known.Address.Equals(host.Address)) return;
                _alive.Add(host);
            }
            lock (_eventLock) Call(() => { var h = OnAliveHostFound; if (h != null) h(this, host); });
        }

        private void RaiseProgress(IPAddress address, ulong progress, ulong total)
        {
            lock (_eventLock) Call(() => { var h = OnScanProgressUpdate; if (h != null) h(this, address, progress, total); });
        }

        private void Raise(ScanStateChangeDelegate handler)
        {
            lock (_eventLock) Call(() => { if (handler != null) handler(this); });
        }

        // A throwing handler must not kill the background thread (and with it the process),
        // so its exception is traced and dropped.
        private static void Call(Action action)
        {
            try { action(); }
            catch (Exception e) { Trace.WriteLine("NetUtils.IPScanner: event handler threw: " + e); }
        }
    }
}
