using Caliburn.Micro;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.AlphaControl.Properties;
using System.Resources;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.SpecialTags
{
    /// <summary>
    /// One selectable special tag. Its header and description come from resource keys, and
    /// ConfigForTag is what gets written.
    /// </summary>
    public class SpecialTag : PropertyChangedBase
    {
        /// <summary>
        /// Reads the app's main resource set, so lookups follow the current UI culture when strings
        /// are refreshed.
        /// </summary>
        private static readonly ResourceManager ResourceManager = new ResourceManager(typeof (Elronex.AlphaControl.Properties.Resources));

        private readonly string _headerKey;
        private readonly string _descriptionKey;
        /// <summary>
        /// Gets the name of the tag item.
        /// </summary>
        /// <value>The header.</value>
        public string Header { get; private set; }
        /// <summary>
        /// Gets the description of the tag item.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; private set; }
        /// <summary>
        /// The configuration item that is written to the tag.
        /// </summary>
        /// <value>The configuration item.</value>
        public G1ConfigModel ConfigForTag { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialTag"/> class.
        /// </summary>
        /// <param name="headerKey">The header key in the resources.</param>
        /// <param name="descriptionKey">The description key in the resources.</param>
        /// <param name="dataToWrite">The data written to the tag.</param>
        public SpecialTag(string headerKey, string descriptionKey, G1ConfigModel dataToWrite = null)
        {
            // The keys are stored so RefreshStrings can look them up again after a language
            // change.
            _headerKey = headerKey;
            _descriptionKey = descriptionKey;
            GetStrings();
            ConfigForTag = dataToWrite;
        }

        private string FindString(string key)
        {
            // A missing key shows a visible placeholder such as "Key: X NOT FOUND" instead of
            // null, so bindings never show blank text.
            return (ResourceManager != null) ? (ResourceManager.GetString(key) ?? "Key: " + key + " NOT FOUND") : "Key: " + key + " NOT FOUND";
        }

        private void GetStrings()
        {
            Header = FindString(_headerKey);
            Description = FindString(_descriptionKey);
            NotifyOfPropertyChange(() => Header);
            NotifyOfPropertyChange(() => Description);
        }

        /// <summary>
        /// Refreshes the resource strings.
        /// </summary>
        public void RefreshStrings() { GetStrings(); }
    }
}
