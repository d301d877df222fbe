// NetUtils: a small working replacement for the NetUtils scanner library.
// One host that answered a ping during a scan.
using System.Net;

namespace NetUtils
{
    /// <summary>A host that answered during a scan.</summary>
    public class IPScanHostState
    {
        public IPScanHostState(IPAddress address, long roundtripTime)
        {
            Address = address;
            RoundtripTime = roundtripTime;
        }

        /// <summary>The address that answered.</summary>
        public IPAddress Address { get; private set; }

        /// <summary>Round trip of the first answer, in milliseconds.</summary>
        public long RoundtripTime { get; private set; }

        public override string ToString()
        {
            return Address.ToString();
        }
    }
}
