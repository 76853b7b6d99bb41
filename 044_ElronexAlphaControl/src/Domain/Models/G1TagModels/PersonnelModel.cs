/*
 * Holds the editable personnel record for a G1 tag: identifier, user name, name parts, rank and
 * rank type, plus three child sections for assignment, department and primary task. Every property
 * setter raises a change notification. Each child setter also subscribes to that child, so a
 * change in the child's HasErrors is re-raised as this model's HasErrors. The constructor empties
 * the strings, creates the three children and then builds the validation rules. HasChildErrors
 * counts a child's errors only while that child exists.
 */
using Elronex.AlphaControl.Services.Validation;
using System;
using System.Linq.Expressions;
using System.Windows.Threading;
using ELRONEX.PersonnelTag;

namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    public class PersonnelModel : ValidationWithChildrenModelBase, IModelView
    {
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

        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                NotifyOfPropertyChange(() => this.UserName);
            }
        }

        private string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                NotifyOfPropertyChange(() => this.FirstName);
            }
        }

        private string _middleName;
        public string MiddleName
        {
            get { return _middleName; }
            set
            {
                _middleName = value;
                NotifyOfPropertyChange(() => this.MiddleName);
            }
        }

        private string _lastName;
        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                NotifyOfPropertyChange(() => this.LastName);
            }
        }

        private string _rank;
        public string Rank
        {
            get { return _rank; }
            set
            {
                _rank = value;
                NotifyOfPropertyChange(() => this.Rank);
            }
        }

        /// <summary>
        /// Nullable, with null standing for no rank type chosen.
        /// </summary>
        private Personnel.RankTypes? _rankType;
        public Personnel.RankTypes? RankType
        {
            get { return _rankType; }
            set
            {
                _rankType = value;
                NotifyOfPropertyChange(() => this.RankType);
            }
        }


        private ResourceAssignmentModel _assignmentModel;
        public ResourceAssignmentModel Assignment
        {
            get => _assignmentModel;
            set
            {
                _assignmentModel = value;
                NotifyOfPropertyChange(() => this.Assignment);
                // The value must not be null: the handler is attached to it straight after it is
                // stored, so a null value throws here.
                _assignmentModel.PropertyChanged += (sender, args) =>
                {
                    // Only HasErrors is forwarded; other property changes on the child are not
                    // re-raised on this model.
                    if (args.PropertyName.Equals(nameof(HasErrors)))
                    {
                        NotifyOfPropertyChange(() => HasErrors);
                    }
                };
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
                // Same HasErrors forwarding as Assignment, here for the department child.
                _departmentModel.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName.Equals(nameof(HasErrors)))
                    {
                        NotifyOfPropertyChange(() => HasErrors);
                    }
                };
            }
        }

        private PrimaryTaskModel _primaryTaskModel;

        public PrimaryTaskModel PrimaryTask
        {
            get => _primaryTaskModel;
            set
            {
                _primaryTaskModel = value;
                NotifyOfPropertyChange(() => this.PrimaryTask);
                // Same HasErrors forwarding, here for the primary-task child.
                _primaryTaskModel.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName.Equals(nameof(HasErrors)))
                    {
                        NotifyOfPropertyChange(() => HasErrors);
                    }
                };
            }
        }


        /// <summary>
        /// Factory returning the same defaults as the constructor.
        /// </summary>
        public static PersonnelModel NewPersonnel()
        {
            return new PersonnelModel();
        }

        public PersonnelModel()
        {
            // Strings start empty rather than null before any validation rule reads them.
            this.Identifier = string.Empty;
            this.UserName = string.Empty;
            this.FirstName = string.Empty;
            this.MiddleName = string.Empty;
            this.LastName = string.Empty;
            this.Rank = string.Empty;
            // The children are created before Validation is built, so HasChildErrors has a child
            // to read once construction ends.
            this.Assignment = new ResourceAssignmentModel();
            this.Department = new DepartmentModel();
            this.PrimaryTask = new PrimaryTaskModel();

            // Identifier is the only required field, checked against length 9 and a pattern of
            // word characters and spaces. LastName, FirstName and UserName use lengths 15, 25 and
            // 15, and Rank uses 10. Each of these also allows only word characters and spaces.
            this.Validation = this.WithValidations()
                .ValidateThat(() => this.Identifier)
                .IsRequired()
                .ValidateThat(() => this.Identifier, 9)
                .IsStringLength()
                .ValidateThat(() => this.Identifier, "^[\\w ]+$")
                .MatchRegularExpression()
                .ValidateThat(() => this.LastName, 15)
                .IsStringLength()
                .ValidateThat(() => this.LastName, "^[\\w ]+$")
                .MatchRegularExpression()
                .ValidateThat(() => this.MiddleName, 1)
                .IsStringLength()
                .ValidateThat(() => this.MiddleName, "^[\\w]+$")
                .MatchRegularExpression()
                .ValidateThat(() => this.FirstName, 25)
                .IsStringLength()
                .ValidateThat(() => this.FirstName, "^[\\w ]+$")
                .MatchRegularExpression()
                .ValidateThat(() => this.UserName, 15)
                .IsStringLength()
                .ValidateThat(() => this.UserName, "^[\\w ]+$")
                .MatchRegularExpression()
                .ValidateThat(() => this.Rank, 10)
                .IsStringLength()
                .ValidateThat(() => this.Rank, "^[\\w ]+$")
                .MatchRegularExpression()
                ;

        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so a child counts only when its own Exists is true.
        /// For example, an Assignment with errors but Exists false adds nothing, while an existing
        /// Department with errors makes the whole result true.
        /// </summary>
        protected override bool HasChildErrors
        {
            get
            {
                return Assignment.Exists && Assignment.HasErrors ||
                       PrimaryTask.Exists && PrimaryTask.HasErrors ||
                       Department.Exists && Department.HasErrors;
            }
        }
    }
}
