/*
 * Edits a personnel tag's firefighter and team names. Each name is limited in encoded bytes, 18
 * and 10, and at least one of the two must contain non-whitespace text. Because that rule spans
 * both fields, validating one field raises a change notification for the other so its error state
 * is checked again. A shared flag keeps that cross-notification from bouncing back.
 */
using System;
using Elronex.A2.IncidentReport.ViewModels;
using Elronex.AlphaControl.Services.Validation;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Domain.Models
{
    public class M1PersonnelTagModel : ValidationWithChildrenModelBase, IModelView
    {
        private string _firefighterName;
        private string _teamName;
        /// <summary>
        /// Set only while one validator notifies the other field, so a validator reached through
        /// that notification does not notify back.
        /// </summary>
        private bool _validatingFirefighterAndTeamName;

        public Guid ID { get; set; }

        public string FirefighterName
        {
            get => _firefighterName;
            set
            {
                _firefighterName = value;
                NotifyOfPropertyChange(() => FirefighterName);
            }
        }

        public string TeamName
        {
            get => _teamName;
            set
            {
                _teamName = value;
                NotifyOfPropertyChange(() => TeamName);
            }
        }

        public static M1PersonnelTagModel NewPersonnel()
        {
            return new M1PersonnelTagModel();
        }

        public M1PersonnelTagModel()
        {
            Validation = this.WithValidations()
                .ValidateWithCallback(() => FirefighterName, ValidateFirefighter)
                .ValidateWithCallback(() => TeamName, ValidateTeamName)
                .ValidateThat<IsStringLengthInBytes, string>(() => FirefighterName, 18)
                .ValidateThat<IsStringLengthInBytes, string>(() => TeamName, 10);

            FirefighterName = string.Empty;
            TeamName = string.Empty;
        }

        /// <summary>
        /// Notifies TeamName before returning the shared cross-field result, so both fields show or
        /// clear the message together.
        /// </summary>
        private string ValidateFirefighter(string firefighterName)
        {
            if (!_validatingFirefighterAndTeamName)
            {
                _validatingFirefighterAndTeamName = true;
                NotifyOfPropertyChange(() => TeamName);
                _validatingFirefighterAndTeamName = false;
            }

            return ValidateFirefighterAndTeamName();
        }

        private string ValidateTeamName(string teamName)
        {
            if (!_validatingFirefighterAndTeamName)
            {
                _validatingFirefighterAndTeamName = true;
                NotifyOfPropertyChange(() => FirefighterName);
                _validatingFirefighterAndTeamName = false;
            }

            return ValidateFirefighterAndTeamName();
        }

        /// <summary>
        /// Fails only when both names are null, empty or whitespace; for example, an empty
        /// firefighter name with team "A" passes. A null result means valid.
        /// </summary>
        private string ValidateFirefighterAndTeamName()
        {
            if (string.IsNullOrWhiteSpace(FirefighterName) && string.IsNullOrWhiteSpace(TeamName))
                return Resources.M1PersonnelTagFirefighterAndTeamNameValidation;

            return null;
        }
    }
}
