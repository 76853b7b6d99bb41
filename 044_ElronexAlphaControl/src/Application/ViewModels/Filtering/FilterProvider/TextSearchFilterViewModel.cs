/*
 * Builds the free-text search predicate for incidents. An incident matches when the phrase occurs
 * in one of its three timestamps formatted as text, in any of its descriptive incident-data
 * fields, or in the name of an assigned firefighter or of a linked team log. The lambda reads
 * SearchPhrase through the view model when it is evaluated, so a phrase changed after GetPredicate
 * still applies to a predicate built earlier.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    public class TextSearchFilterViewModel : TextSearchFilterViewModelBase<Incident>
    {
        public override Expression<Func<Incident, bool>> GetPredicate()
        {
            if (!string.IsNullOrEmpty(SearchPhrase))
            {
                // Times are compared in their general short form in the current UI culture, so
                // under en-US a search for 1:45 PM matches an incident stamped 13:45. Each text
                // field is null-checked before matching, and the comparison ignores case.
                return incident => incident.TimeStamp.ToString("g", Thread.CurrentThread.CurrentUICulture).Contains(SearchPhrase, StringComparison.OrdinalIgnoreCase)
                   || incident.StartedAt.ToString("g", Thread.CurrentThread.CurrentUICulture).Contains(SearchPhrase, StringComparison.OrdinalIgnoreCase)
                   || (incident.EndedAt.HasValue && incident.EndedAt.Value.ToString("g", Thread.CurrentThread.CurrentUICulture).Contains(SearchPhrase, StringComparison.OrdinalIgnoreCase))
                   || (incident.IncidentData != null && ((incident.IncidentData.Comments != null && incident.IncidentData.Comments.Contains(SearchPhrase, StringComparison.OrdinalIgnoreCase)) ||
                                                         (incident.IncidentData.Section != null && incident.IncidentData.Section.Contains(SearchPhrase, StringComparison.OrdinalIgnoreCase)) ||
                                                         (incident.IncidentData.Address != null && incident.IncidentData.Address.Contains(SearchPhrase, StringComparison.OrdinalIgnoreCase)) ||
                                                         (incident.IncidentData.AddressName != null && incident.IncidentData.AddressName.Contains(SearchPhrase, StringComparison.OrdinalIgnoreCase)) ||
                                                         (incident.IncidentData.Location != null && incident.IncidentData.Location.Contains(SearchPhrase, StringComparison.OrdinalIgnoreCase)) ||
                                                         (incident.IncidentData.ZipCode != null && incident.IncidentData.ZipCode.Contains(SearchPhrase, StringComparison.OrdinalIgnoreCase)) ||
                                                         (incident.IncidentData.IncidentNumber != null && incident.IncidentData.IncidentNumber.Contains(SearchPhrase, StringComparison.OrdinalIgnoreCase)) ||
                                                         (incident.IncidentData.AlarmKeywords != null && incident.IncidentData.AlarmKeywords.Contains(SearchPhrase, StringComparison.OrdinalIgnoreCase)) ||
                                                         (incident.IncidentData.CommandCenterNumber != null && incident.IncidentData.CommandCenterNumber.Contains(SearchPhrase, StringComparison.OrdinalIgnoreCase)) ||
                                                         (incident.IncidentData.Station != null && incident.IncidentData.Station.Contains(SearchPhrase, StringComparison.OrdinalIgnoreCase))) ||
                          CheckTeamAndFirefighterName(incident.ID));
            }

            return incident => true;
        }

        private bool CheckTeamAndFirefighterName(Guid incidentId)
        {
            // Opens and disposes a repository per call, which with the short-circuit above means
            // one per unmatched incident.
            using (var repo = new DatabaseRepository<Incident>(true, true, true))
            {
                // Both queries use the plain Contains overload, so this match is case-sensitive,
                // unlike the fields above. The second query walks scouts, their team links, each
                // team and its logs.
                var firefighter = repo.Query().Where(x => x.ID.Equals(incidentId)).SelectMany(x => x.AlphaScouts).Any(x => x.FireFighterName.Contains(SearchPhrase));
                var teamLog = repo.Query().Where(x => x.ID.Equals(incidentId)).SelectMany(x => x.AlphaScouts).SelectMany(x => x.TeamLinks).Select(x => x.Team).SelectMany(x => x.TeamLogs).Any(x => x.Name.Contains(SearchPhrase));
                return firefighter || teamLog;
            }
        }
    }
}
