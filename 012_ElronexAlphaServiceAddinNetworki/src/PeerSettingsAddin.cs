using System;
using Elronex.Library.Settings;

namespace Elronex.AlphaService.Addin.Networking
{
    public class PeerSettingsAddin : AlphaService.Networking.Peer.PeerSettings, IPeerSettingsAddin
    {
        [Setting(DefaultValue = true)]
        public bool IsActive { get; set; }


        /// <summary>
        /// Equality is the base settings equality, and when the other object is an
        /// IPeerSettingsAddin its IsActive must also match.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool retVal = base.Equals(obj);
            if (retVal && obj is IPeerSettingsAddin)
            {
                retVal &= IsActive == ((IPeerSettingsAddin)obj).IsActive;
            }

            return retVal;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Hash ignores IsActive, so objects differing only in that switch share a hash, which
            // equal objects still satisfy.
            return base.GetHashCode();
        }
    }
}
