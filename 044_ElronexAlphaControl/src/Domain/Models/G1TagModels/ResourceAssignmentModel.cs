/*
 * Holds the optional resource-assignment section of a G1 personnel tag: identifier, seat number,
 * nullable assignment type and a nested department. ValidationEnabled returns Exists, and the
 * Exists setter raises notifications again for the two validated strings. The nested department's
 * HasErrors changes are forwarded as this model's HasErrors. HasChildErrors counts the department
 * only while that department exists.
 */
using Elronex.AlphaControl.Services.Validation;
using System;
using ELRONEX.PersonnelTag;
using static ELRONEX.PersonnelTag.ResourceAssignment;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    public class ResourceAssignmentModel : ValidationWithChildrenModelBase, IModelView
    {
        private bool _exists;
        public bool Exists
        {
            get { return _exists; }
            set
            {
                _exists = value;
                NotifyOfPropertyChange(() => this.Exists);
                NotifyOfPropertyChange(() => this.Identifier);
                NotifyOfPropertyChange(() => SeatNumber);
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

        private string _seatNumber;
        public string SeatNumber
        {
            get { return _seatNumber; }
            set
            {
                _seatNumber = value;
                NotifyOfPropertyChange(() => this.SeatNumber);
            }
        }

        private ResourceAssignmentTypes? _assignmentType;
        public ResourceAssignmentTypes? AssignmentType
        {
            get { return _assignmentType; }
            set
            {
                _assignmentType = value;
                NotifyOfPropertyChange(() => this.AssignmentType);
            }
        }

        private DepartmentModel _departmentModel;
        public DepartmentModel Department
        {
            get => _departmentModel;
            set
            {
                _departmentModel = value;
                NotifyOfPropertyChange(() => this.Department);
                // The value must not be null, because the handler is attached to it right after it
                // is stored.
                _departmentModel.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName.Equals(nameof(HasErrors)))
                    {
                        NotifyOfPropertyChange(() => HasErrors);
                    }
                };
            }
        }

        public ResourceAssignmentModel()
        {
            this.Identifier = string.Empty;
            this.SeatNumber = string.Empty;
            // The department is created before validation is set up, so HasChildErrors always has
            // a child to read.
            this.Department = new DepartmentModel();

            // Identifier is required, checked against length 15 and allows word characters and
            // spaces. SeatNumber has a length rule of 1 and a pattern of exactly one character
            // from 1–9 or A–Z. So "7" and "B" match, while "0", "b" and "12" do not.
            this.Validation = this.WithValidations()
                .ValidateThat(() => this.Identifier)
                    .IsRequired()
                    .ValidateThat(() => this.Identifier, 15)
                    .IsStringLength()
                    .ValidateThat(() => this.Identifier, @"^[\w ]+$")
                    .MatchRegularExpression()
                .ValidateThat(() => this.SeatNumber, 1)
                    .IsStringLength()
                    .ValidateThat(() => this.SeatNumber, @"^[1-9A-Z]$")
                    .MatchRegularExpression();
        }

        protected override bool ValidationEnabled => Exists;

        protected override bool HasChildErrors
        {
            get
            {
                // A department that has errors but whose Exists is false does not make this
                // assignment invalid.
                return Department.Exists && Department.HasErrors;
            }
        }
    }

}
