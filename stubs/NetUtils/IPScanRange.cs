// NetUtils: a small working replacement for the NetUtils scanner library.
// An inclusive range of IPv4 addresses for IPScanner.Start.
using System;
using System.Net;
using System.Net.Sockets;

namespace NetUtils
{
    /// <summary>Inclusive IPv4 range, from Start to End.</summary>
    public class IPScanRange
    {
        public IPScanRange(IPAddress start, IPAddress end)
        {
            if (start == null) throw new ArgumentNullException("start");
            if (end == null) throw new ArgumentNullException("end");
            if (start.AddressFamily != AddressFamily.InterNetwork || end.AddressFamily != AddressFamily.InterNetwork)
                throw new ArgumentException("Only IPv4 ranges are supported.");
            if (ToUInt32(start) > ToUInt32(end))
                throw new ArgumentException("The start address comes after the end address.");
            Start = start;
            End = end;
        }

        public IPAddress Start { get; private set; }
        public IPAddress End { get; private set; }

        /// <summary>Number of addresses in the range, both ends included (never zero).</summary>
        public ulong Count
        {
            get { return (ulong)ToUInt32(End) - ToUInt32(Start) + 1; }
        }

        /// <summary>The address at the given zero-based offset from Start.</summary>
        public IPAddress AddressAt(ulong offset)
        {
            uint value = (uint)(ToUInt32(Start) + offset);
            return new IPAddress(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
        }

        private static uint ToUInt32(IPAddress address)
        {
            byte[] b = address.GetAddressBytes();
            return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
        }
    }
}
