/*
 * Holds the editable department section of a G1 personnel tag, with change notification and
 * validation rules. Exists marks whether the section is present, and ValidationEnabled returns
 * Exists. Changing Exists also raises notifications for both identifiers, so bindings re-read them
 * when validation is switched on or off.
 */
using Elronex.AlphaControl.Services.Validation;
using System;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    public class DepartmentModel : ValidationWithChildrenModelBase, IModelView
    {
        private bool _exists;
        public bool Exists
        {
            get { return _exists; }
            set
            {
                _exists = value;
                NotifyOfPropertyChange(() => this.Exists);
                NotifyOfPropertyChange(() => Identifier);
                NotifyOfPropertyChange(() => StationIdentifier);
            }
        }

        public Guid ID { get; set; }

        private string _identifier;
        public string Identifier
        {
            get { return _identifier; }
            set
            {
                _identifier = value;
                NotifyOfPropertyChange(() => this.Identifier);
            }
        }

        private string _stationIdentifier;
        public string StationIdentifier
        {
            get { return _stationIdentifier; }
            set
            {
                _stationIdentifier = value;
                NotifyOfPropertyChange(() => this.StationIdentifier);
            }
        }

        public DepartmentModel()
        {
            // Both strings start empty rather than null before the validation rules are built.
            this.Identifier = string.Empty;
            this.StationIdentifier = string.Empty;

            // Identifier is required, checked against length 5 and a pattern of word characters
            // and spaces. StationIdentifier uses length 3 and the same pattern, but it has no
            // required rule. Both patterns use +, so on its own each pattern needs at least one
            // character.
            this.Validation = this.WithValidations()
                .ValidateThat(() => this.Identifier)
                .IsRequired()
                .ValidateThat(() => this.Identifier, 5)
                .IsStringLength()
                .ValidateThat(() => this.Identifier, "^[\\w ]+$")
                .MatchRegularExpression()
                .ValidateThat(() => this.StationIdentifier, 3)
                .IsStringLength()
                .ValidateThat(() => this.StationIdentifier, "^[\\w ]+$")
                .MatchRegularExpression();
        }

        protected override bool ValidationEnabled => Exists;

    }

}
