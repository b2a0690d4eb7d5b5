/*
 * Checks whether a host answers a ping. A host name is first resolved through DNS to its first
 * address, and then one ICMP echo is sent with a one-second timeout. Each path returns false
 * rather than throwing: when no network interface is up, when resolution fails, or when the ping
 * fails or times out.
 */
using System.Net;
using System.Net.NetworkInformation;

namespace FenlaRa.Client.Helpers
{
    public static class NetworkHelper
    {
        /// <summary>
        /// Ping timeout in milliseconds.
        /// </summary>
        private const int TIMEOUT = 1000;

        /// <summary>
        /// Determines if host(s) specified is reachable
        /// </summary>
        public static bool IsHostAvailable(string hostName)
        {
            // Cheap early exit that avoids a DNS lookup when no network connection is up.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return false;
            }

            var ipAddress = GetHostIpAddress(hostName);
            // A null address means resolution failed, and it is reported as unreachable.
            return ipAddress != null && IsHostAvailable(ipAddress);
        }

        /// <summary>
        /// Determines if host(s) specified is reachable
        /// </summary>
        /// <param name="ipAddress">Ip Address</param>
        public static bool IsHostAvailable(IPAddress ipAddress)
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return false;
            }

            var ping = new Ping();
            // A 32-byte all-zero payload is sent with the echo request.
            var buffer = new byte[32];
            var options = new PingOptions();

            try
            {
                var reply = ping.Send(ipAddress, TIMEOUT, buffer, options);
                // Every status other than Success counts as unreachable, including TimedOut.
                if (reply != null && reply.Status == IPStatus.Success)
                {
                    return true;
                }
            }
            catch
            {
                // Exceptions thrown by Send are mapped to false, the same as a failed reply.
                return false;
            }

            return false;
        }

        /// <summary>
        /// Gets the host ip address.
        /// </summary>
        /// <param name="hostName">Name of the host.</param>
        public static IPAddress GetHostIpAddress(string hostName)
        {
            try
            {
                var ipHostEntry = Dns.GetHostEntry(hostName);
                if (ipHostEntry.AddressList.Length > 0)
                {
                    // Only the first resolved address is used. Depending on the resolver's order,
                    // it may be an IPv4 or an IPv6 address.
                    return ipHostEntry.AddressList[0];
                }
            }
            catch
            {
                // Lookup failures such as an unknown host give null instead of an exception.
                return null;
            }

            return null;
        }
    }
}
