// NetUtils: a small working replacement for the outside NetUtils scanner library.
// An inclusive range of IPv4 addresses for IPScanner.Start.
using System.Net;

namespace NetUtils
{
    public class IPScanRange
    {
        private readonly uint start;
        private readonly uint end;

        public IPScanRange(IPAddress start, IPAddress end)
        {
            this.start = ToUInt32(start);
            this.end = ToUInt32(end);
        }

        /// <summary>
        /// Number of addresses, both ends included.
        /// </summary>
        public ulong Count
        {
            get { return (ulong)end - start + 1; }
        }

        public IPAddress AddressAt(ulong offset)
        {
            uint value = (uint)(start + offset);
            return new IPAddress(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
        }

        private static uint ToUInt32(IPAddress address)
        {
            byte[] b = address.GetAddressBytes();
            return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
        }
    }
}
