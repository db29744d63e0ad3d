/*
 * Finds a local IPv4 address from the machine's network interfaces and converts between text and
 * IP or MAC address values. Both lookups skip interfaces that are not up, wireless interfaces,
 * and, in the general lookup, interfaces without a gateway.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Versioning;
using System.Text;
using System.Text.RegularExpressions;

namespace GALMEZA.Utilities
{
    public static class NetworkUtilities
    {
        /// <summary>
        /// Picks an address by tiers. A DNS-eligible, DHCP-assigned IPv4 address is returned at
        /// once. Otherwise the first DNS-eligible non-DHCP address is kept, and failing that the
        /// first non-eligible one. If no tier yields an address, the method throws.
        /// </summary>
        [SupportedOSPlatform("windows")]
        public static string GetLocalIPAddress()
        {
            UnicastIPAddressInformation mostSuitableIp = null;
            var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (var network in networkInterfaces)
            {
                if (network.OperationalStatus != OperationalStatus.Up || network.NetworkInterfaceType == NetworkInterfaceType.Wireless80211) 
                {
                    continue;
                }
                IPInterfaceProperties properties = network.GetIPProperties();
                if (properties.GatewayAddresses.Count == 0)
                {
                    continue;
                }
                foreach (UnicastIPAddressInformation address in properties.UnicastAddresses)
                {
                    if (address.Address.AddressFamily != AddressFamily.InterNetwork 
                       || IPAddress.IsLoopback(address.Address))
                    {
                        continue;
                    }
                    if (!address.IsDnsEligible)
                    {
                        // A non-eligible address is only a fallback and never replaces an earlier
                        // pick.
                        if (mostSuitableIp == null)
                        {
                            mostSuitableIp = address;
                        }
                        continue;
                    }
                    // The best IP is the IP got from DHCP server
                    if (address.PrefixOrigin != PrefixOrigin.Dhcp)
                    {
                        // A DNS-eligible static address replaces a non-eligible pick, but not an
                        // earlier eligible one.
                        if (mostSuitableIp == null || !mostSuitableIp.IsDnsEligible)
                        {
                            mostSuitableIp = address;
                        }
                        continue;
                    }
                    return address.Address.ToString();
                }
            }
            if (mostSuitableIp == null)
            {
                throw new Exception("Could not retrieve local IP Address.");
            }
            return mostSuitableIp.Address.ToString();
        }

        /// <summary>
        /// Looks only at interfaces whose Name equals networkName exactly. The first matching
        /// interface decides the result: it throws if that interface has no gateway or no
        /// DNS-eligible IPv4 address, and later interfaces are not examined.
        /// </summary>
        [SupportedOSPlatform("windows")]
        public static string GetLocalIPAddress(string networkName)
        {
            var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (var network in networkInterfaces)
            {
                if (network.OperationalStatus != OperationalStatus.Up 
                    || network.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 
                    || network.Name != networkName)
                {
                    continue;
                }

                IPInterfaceProperties properties = network.GetIPProperties();

                if (properties.GatewayAddresses.Count == 0)
                {
                    throw new InvalidOperationException("No Gateway Address found for Network " + networkName + ".");
                }
                foreach (UnicastIPAddressInformation address in properties.UnicastAddresses)
                {
                    if (address.Address.AddressFamily != AddressFamily.InterNetwork
                        || IPAddress.IsLoopback(address.Address)
                        || !address.IsDnsEligible)
                    {
                        continue;
                    }

                    return address.Address.ToString();
                }

                throw new InvalidOperationException("IP Address for network name " + networkName + " not found.");
            }
            throw new InvalidOperationException("Could not retrieve PC IP Address");
        }

        public static IPAddress StringToIP(string ip)
        {
            // A parse failure is reported as InvalidOperationException, not as a false result.
            if (!IPAddress.TryParse(ip, out IPAddress ipAddr))
            {
                throw new InvalidOperationException("Current IP Address \"" + ip + "\" is not a valid IP.");
            }
            return ipAddr;
        }

        public static PhysicalAddress StringToMACAddress(string mac)
        {
            PhysicalAddress macPhysical;
            // Strips '-' and ':' separators, so "aa:bb:cc:dd:ee:ff" becomes "AABBCCDDEEFF" after
            // the uppercase below.
            string macFormatted = Regex.Replace(mac, @"(\-?)(\:?)", "");

            try
            {
                macPhysical = PhysicalAddress.Parse(macFormatted.ToUpper());
            }
            catch (Exception e)
            {
                // The parser's exception is kept as the inner exception.
                throw new Exception("Current MAC Address " + mac + " is no a valid MAC Addr. " + e.Message, e);
            }

            return macPhysical;
        }

        /// <summary>
        /// Inserts a colon after each odd index except the last. For example, "AABBCCDDEEFF" gives
        /// "AA:BB:CC:DD:EE:FF".
        /// </summary>
        public static string MACAddressFormat(this PhysicalAddress mac)
        {
            string macAdd = mac.ToString();
            int len = macAdd.Length;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < len; i++)
            {
                sb.Append(macAdd[i]);
                if (i != 0 && i != ( len - 1 ) && i % 2 != 0)
                {
                    sb.Append(':');
                }
            }

            return sb.ToString();
        }
    }
}
