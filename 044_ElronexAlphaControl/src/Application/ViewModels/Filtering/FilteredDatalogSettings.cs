/*
 * Holds display settings for a filtered datalog view: a resource key for its headline, which is
 * looked up in the current UI culture's resources, and four device flags. It is exported through
 * MEF as non-shared, so each import gets its own instance.
 */
using System;
using System.Globalization;
using System.Linq;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering
{
    [Export(typeof(FilteredDatalogSettings))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class FilteredDatalogSettings
    {
        public FilteredDatalogSettings()
        {
            // The default key applies until a caller assigns another one.
            HeadlineResourceName = "DatalogsHeader";
        }
        
        public string HeadlineResourceName { get; set; }

        public string Headline
        {
            get
            {
                // Scans the whole resource set for an exact key match and returns null if the key
                // is missing or its value is not a string.
                return Properties.Resources.ResourceManager
                                .GetResourceSet(CultureInfo.CurrentUICulture, true, true)
                                .Cast<System.Collections.DictionaryEntry>()
                                .Where(x => (string)x.Key == this.HeadlineResourceName)
                                .Select(x => x.Value as string)
                                .FirstOrDefault();
            }
        }

        public Boolean IsAlphaScout { get; set; }
        public Boolean IsSingleLineScout { get; set; }

        public Boolean IsG1 { get; set; }
        public Boolean IsM1{ get; set; }
    }
}
