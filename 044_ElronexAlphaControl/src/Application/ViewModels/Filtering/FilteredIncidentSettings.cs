/*
 * Holds settings for a filtered incident view: a resource key naming its headline, which defaults
 * to the reports header, and a replay-mode flag.
 */
using System.Collections;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(FilteredIncidentSettings))]
    public class FilteredIncidentSettings
    {
        public FilteredIncidentSettings()
        {
            HeadlineResourceName = @"ReportsHeader";
        }

        public string HeadlineResourceName { get; set; }

        public string Headline
        {
            get
            {
                // Scans the current UI culture's resource set, with parent-culture fallback, for
                // the key; a missing key or a non-string value yields null.
                return Resources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true)
                    .Cast<DictionaryEntry>()
                    .Where(x => (string) x.Key == HeadlineResourceName)
                    .Select(x => x.Value as string)
                    .FirstOrDefault();
            }
        }
        public bool IsReplayMode { get; set; }
    }
}
