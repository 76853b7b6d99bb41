using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Elronex.AlphaService.Db;
using NLog;

namespace Elronex.AlphaService.Addin.Networking.Peer
{
    /// <summary>Class to check for IP Adress changes.</summary>
    internal static class NetworkAddress
    {
        /// <summary>Initializes the <see cref="NetworkAddress" /> class.</summary>
        static NetworkAddress()
        {
            // Starts empty, so the first check reports a change if the host has any address.
            Adresses = Enumerable.Empty<IPAddress>();
        }
        
        /// <summary>Gets the previous adresses.</summary>
        /// <value>The prev adresses.</value>
        public static IEnumerable<IPAddress> Adresses { get; private set; }

        /// <summary>Determines whether the networking address has changed.</summary>
        /// <returns>True, if there are more, less (removed) or other addresses as registered before.</returns>
        public static bool IsChanged()
        {
            var currentAddresses = GetAdresses();

            try
            {
                if (currentAddresses.Count() != Adresses.Count())
                    return true;

                // Compares by text, so each current address must appear among the previous ones; a
                // changed address with equal count returns true.
                return currentAddresses.Any(currentAddress => Adresses.Count(item => item.ToString().Equals(currentAddress.ToString(), StringComparison.OrdinalIgnoreCase)) == 0);
            }
            finally
            {
                // Runs even when returning early, so every call records the current addresses and
                // the next call compares against them.
                Adresses = currentAddresses;
            }
        }

        /// <summary>Gets a sequence of system adresses.</summary>
        /// <returns></returns>
        private static IEnumerable<IPAddress> GetAdresses()
        {
            try
            {
                return Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            }
            catch (Exception)
            {
                // Any lookup failure yields an empty sequence, which reports a change whenever
                // addresses were previously known.
                return Enumerable.Empty<IPAddress>();
            }
        }
    }
}
