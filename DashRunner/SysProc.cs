using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace DashRunner
{
    /// <summary>
    /// System helpers shared by the forms and the device classes.
    /// </summary>
    public static class SysProc
    {
        /// <summary>
        /// Reads the address from the ARP table ("arp -a ip" on Windows and Linux alike), so the
        /// host must have been reached first. Returns "AA-BB-CC-DD-EE-FF", or "" when there is no
        /// entry.
        /// </summary>
        public static string GetMacAddress(string ipAddress)
        {
            string output = "";
            ProcessStartInfo psi = new ProcessStartInfo("arp", "-a " + ipAddress);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.CreateNoWindow = true;
            try
            {
                using (Process p = Process.Start(psi))
                {
                    output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                }
            }
            catch (Exception)
            {
                return "";
            }

            Match mac = Regex.Match(output, "([0-9A-Fa-f]{1,2}[:-]){5}[0-9A-Fa-f]{1,2}");
            if (!mac.Success)
                return "";

            return string.Join("-", mac.Value.Split(':', '-').Select(b => b.PadLeft(2, '0'))).ToUpper();
        }

        /// <summary>
        /// The first IPv4 address of a network interface other than loopback.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback || ni.OperationalStatus == OperationalStatus.Down)
                    continue;

                foreach (UnicastIPAddressInformation ua in ni.GetIPProperties().UnicastAddresses)
                {
                    if (ua.Address.AddressFamily == AddressFamily.InterNetwork)
                        return ua.Address.ToString();
                }
            }
            throw new Exception("No network adapters with an IPv4 address in the system!");
        }

        /// <summary>
        /// Pings the host part of "host" or "host:port"; the port is not used by the ping.
        /// </summary>
        public static bool PingHost(string hostAndPort, int port, int timeout)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    return ping.Send(hostAndPort.Split(':')[0], timeout).Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string EncodeTo64(string toEncode)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(toEncode));
        }

        public static string DecodeFrom64(string encodedData)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(encodedData));
        }

        /// <summary>
        /// MD5 of the UTF-8 text as upper-case hex pairs joined by dashes.
        /// </summary>
        public static string GetMD5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input)));
            }
        }

        /// <summary>
        /// One top-level value of a JSON object as text, or "" when the key is absent.
        /// </summary>
        public static string GetJsonValue(string json, string key)
        {
            JToken value = JObject.Parse(json)[key];
            return value == null ? "" : value.ToString();
        }

        /// <summary>
        /// Reads macmanufacturers.csv beside the program: one "AA-BB-CC,Maker name" a line.
        /// </summary>
        public static List<MacLookup> BuildMacManufacturerList()
        {
            List<MacLookup> macList = new List<MacLookup>();
            foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "macmanufacturers.csv")))
            {
                string[] parts = line.Split(new char[] { ',' }, 2);
                if (parts.Length == 2)
                    macList.Add(new MacLookup() { macPrefix = parts[0].Trim(), macMfg = parts[1].Trim() });
            }
            return macList;
        }

        public static void CommandAction(DashAction action)
        {
            ProcessStartInfo psi = new ProcessStartInfo(action.actCommand, action.actParameters);
            psi.WorkingDirectory = action.actWorkingPath;
            Process.Start(psi);
        }
    }
}
