// NetUtils: a small working replacement for the outside NetUtils scanner library.
// One host that answered a ping during a scan.
using System.Net;

namespace NetUtils
{
    public class IPScanHostState
    {
        public IPScanHostState(IPAddress address)
        {
            Address = address;
        }

        public IPAddress Address { get; private set; }
    }
}
