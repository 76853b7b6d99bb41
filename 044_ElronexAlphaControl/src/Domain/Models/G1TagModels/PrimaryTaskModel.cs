/*
 * Holds the optional primary-task section of a G1 personnel tag: whether it exists, an identifier
 * and a nullable task type, each with change notification. ValidationEnabled returns Exists, which
 * ties the identifier rules to whether the section is present.
 */
using Elronex.AlphaControl.Services.Validation;
using System;
using ELRONEX.PersonnelTag;
using static ELRONEX.PersonnelTag.PrimaryTask;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    public class PrimaryTaskModel : ValidationWithChildrenModelBase, IModelView
    {
        private bool _exists;
        public bool Exists
        {
            get { return _exists; }
            set
            {
                _exists = value;
                NotifyOfPropertyChange(() => this.Exists);
                // The Identifier notification is raised again because its validation state follows
                // Exists through ValidationEnabled.
                NotifyOfPropertyChange(() => Identifier);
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

        private PrimaryTaskTypes? _taskType;
        public PrimaryTaskTypes? TaskTypes
        {
            get { return _taskType; }
            set
            {
                _taskType = value;
                NotifyOfPropertyChange(() => this.TaskTypes);
            }
        }

        public PrimaryTaskModel()
        {
            this.Identifier = string.Empty;

            // Identifier is required and checked against length 20. Its pattern uses *, so an
            // empty string matches the pattern, leaving emptiness to the required rule.
            this.Validation = this.WithValidations()
                .ValidateThat(() => this.Identifier)
                    .IsRequired()
                    .ValidateThat(() => this.Identifier, 20)
                    .IsStringLength()
                    .ValidateThat(() => this.Identifier, @"^[\w ]*$")
                    .MatchRegularExpression();
        }

        protected override bool ValidationEnabled => Exists;

    }
}
