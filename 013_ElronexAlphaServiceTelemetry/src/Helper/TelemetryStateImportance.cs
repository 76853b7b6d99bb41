using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Messages.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.AlphaService.Telemetry.Helper
{
    /// <summary>
    /// Helper that can detect if a node is in recovery state.
    /// </summary>
    public class TelemetryStateImportance : ITelemetryStateImportance
    {
        /// <summary>
        /// Gets or sets the time out for waiting of Icms that lost link (in ms).
        /// Icm will receive loss link immediately after ordering restart or shutdown (if Icm is logged in)
        /// </summary>
        /// <value>
        /// The timeout lost link recognized in m sec.
        /// </value>
        /// <remarks>
        /// Approx 15 min (if something happen and Icm didn't logoff)
        /// </remarks>
        public int TimeoutLostLinkRecognizedInMSec { get; set; } = 900000; // in ms = 900sec = 15 min

        /// <summary>
        /// Checks if state is in recovery.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns><c>true</c> if at least one Icm has completed logon and is not in lost link for longer than the timeout, <c>false</c> otherwise. If node has no Icms <c>false</c> is returned.</returns>
        /// <remarks>
        /// Icms could log out, to do this the software of an Icm must first send a message that Icm is going to be logged out.
        /// If it is a lost link the node will detect this and removed Icm.
        /// </remarks>
        public virtual bool Check(TelemetryState state)
        {
            // Flattens every Icm of every base of every node into one list, so the check below
            // sees the whole state at once.
            var icms = state.nodes.SelectMany(x => x.bases).SelectMany(x => x.Icms).ToList();

            // A state with no Icms at all counts as not in recovery and returns false before any
            // filtering.
            if (!HasAnyIcms(icms))
            {
                return false;
            }

            // An Icm may appear in both lists; that is harmless because the list is only used for
            // Contains checks.
            var icmsToIgnore = FindIcmsNotFullyLoggedIn(icms).Concat(FindIcmsInLostLink(icms));

            // True as soon as one Icm is neither mid-logon nor past the lost-link timeout;
            // Contains relies on the equality of TelemetryStateIcm.
            var hasIcmsLoggedIn = icms.Any(icm => !icmsToIgnore.Contains(icm));

            return hasIcmsLoggedIn;
        }

        private bool HasAnyIcms(IEnumerable<TelemetryStateIcm> icms)
        {
            return icms.Any();
        }

        #region icms with incomplete logon state

        /// <summary>
        /// Icms without an alpha_scout are never counted here, whatever their logon state.
        /// </summary>
        private IEnumerable<TelemetryStateIcm> FindIcmsNotFullyLoggedIn(IEnumerable<TelemetryStateIcm> icms)
        {
            //Take all icms with incomplete logon state, they are also in recovery state
            var result = icms.Where(icm => icm.alpha_scout != null && !icm.alpha_scout.logon_state.Equals(TelemetryStateIcmLogonState.COMPLETED)).ToList();

            return result;
        }
        #endregion

        #region icms in lost link

        /// <summary>
        /// An Icm with no lost_link_recognized_at is never ignored; only one whose lost link is
        /// older than TimeoutLostLinkRecognizedInMSec is, e.g. a link lost 16 minutes ago with the
        /// 900000 ms default.
        /// </summary>
        private IEnumerable<TelemetryStateIcm> FindIcmsInLostLink(IEnumerable<TelemetryStateIcm> icms)
        {
            //Icms could be in transition state (e.g. restart node just triggerd). Restart done, Icm logged off, Icm connected and sends still old telemetry state that node logged in
            //After restart is completed the node will detect lost link for this icm
            //To do this icm has to be "logged" on on background mode and connected.
            //If the icm would not send the loss link signal a new icm with the same vcn could be "logged" in
            var result = icms.Where(icm => icm.Icm.lost_link_recognized_at.ToNullableDateTime().HasValue &&
                                                 icm.Icm.lost_link_recognized_at.ToNullableDateTime().Value.IsOlderThan(TimeoutLostLinkRecognizedInMSec)).ToList();

            return result;
        }
        #endregion
    }
}
