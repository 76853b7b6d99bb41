/*
 * Represents one named list entry. The name must be present, at most 256 characters long, and
 * different, ignoring case, from every entry in KnownNames. The caller supplies KnownNames; until
 * then the list is empty and the duplicate check always passes.
 */
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Services.Validation;

namespace Elronex.AlphaControl.Domain.Models
{
    public class ListSettingModel : ValidationModelBase, IModelView
    {
        private string _name;

        public ListSettingModel()
        {
            KnownNames = new List<string>();

            _validation = this.WithValidations()
                .ValidateThat<IsRequired, string>(() => Name)
                .ValidateThat<IsStringLength, string>(() => Name, 256)
                .ValidateWithCallback(() => Name, ValidateName);
        }

        public System.Guid ID { get; set; }

        public IEnumerable<string> KnownNames { get; set; }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        /// <summary>
        /// Returns the duplicate message on a match and an empty string otherwise; for example,
        /// "Alpha" fails against a known "ALPHA".
        /// </summary>
        private string ValidateName(string arg)
        {
            return KnownNames.Any(x => string.Equals(x, arg, System.StringComparison.InvariantCultureIgnoreCase)) ? Resources.SettingsNameAlreadyExists : string.Empty;
        }

        public static ListSettingModel Empty()
        {
            return new ListSettingModel {Name = string.Empty};
        }
    }
}
