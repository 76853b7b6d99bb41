/*
 * Tracks the local host's IP addresses as resolved through DNS, and reports when a new lookup
 * differs from the previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    public class NetworkAddress : INetworkAddress
    {
        #region Constructors

        public NetworkAddress()
        {
            this.Adresses = Enumerable.Empty<IPAddress>();
        }

        #endregion

        #region INetworkAddress Members

        public IEnumerable<IPAddress> Adresses { get; private set; }

        public bool IsChanged()
        {
            var currentAddresses = this.GetAdresses();

            try
            {
                // Reports a change when the counts differ, or when any current address has no
                // case-insensitive string match in the stored list. The first call compares
                // against an empty list, so any resolved address counts as a change.
                return currentAddresses.Count() != this.Adresses.Count() || currentAddresses.Any(currentAddress => !this.Adresses.Any(item => item.ToString().Equals(currentAddress.ToString(), StringComparison.OrdinalIgnoreCase)));
            }
            finally
            {
                // The stored list is replaced on every call, whatever the result.
                this.Adresses = currentAddresses;
            }
        }

        #endregion
        #region Methods

        protected virtual IEnumerable<IPAddress> GetAdresses()
        {
            try
            {
                return Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            }
            catch
            {
                return Enumerable.Empty<IPAddress>();
            }
        }

        #endregion
    }
}
