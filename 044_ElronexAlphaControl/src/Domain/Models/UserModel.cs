/*
 * Holds a user's account data, role, right and setting lists and permission flags, validates the
 * name and password fields, and copies all of it onto an application principal. The name, flag,
 * language, password and startup-action setters raise a change notification on every assignment,
 * while the three lists are fixed instances that callers change in place. ChangeAccessRights
 * refills the rights list without duplicate IDs, and BuildPrincipal reads that list, the roles and
 * the flags to set up the principal's roles, rights, identity and permissions.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaControl.Services.Validation;

namespace Elronex.AlphaControl.Domain.Models {
    
    
    /// <summary>
    /// UserModel is used to store and validate the basic <see cref="Elronex.AlphaService.Database.User"/>,
    /// and to hold lists <see cref="Elronex.AlphaService.Database.Role"/> and <see cref="Elronex.AlphaService.Database.Right"/> that 
    /// the user can be assigned to.
    /// </summary>
    [global::System.SerializableAttribute()]
    public class UserModel : ValidationModelBase, IModelView {
        /// <summary>
        /// The three lists are created once and exposed only through getters, so every caller
        /// shares and edits the same instances.
        /// </summary>
        private System.Collections.Generic.List<global::Elronex.AlphaService.Database.Right> _accessRights = new System.Collections.Generic.List<Elronex.AlphaService.Database.Right>();
        private System.Collections.Generic.List<global::Elronex.AlphaService.Database.Role> _listRoles = new System.Collections.Generic.List<Elronex.AlphaService.Database.Role>();
        private System.Collections.Generic.List<global::Elronex.AlphaService.Database.UserSetting> _listSettings = new System.Collections.Generic.List<Elronex.AlphaService.Database.UserSetting>();
        private string _userName;
        private string _firstName;
        private string _lastName;
        private string password;
        private bool _isAdministrator;
        private bool _isAllowedToChangePassword;
        private bool _isAllowedToChangeUser;
        private bool _isAllowedToLoginWithoutPassword;
        private bool _isA2Controller;
        private bool _isChangeOfPasswordRequired;
        private bool _isActive;
        private string _language;
        /// <summary>
        /// Starts as an empty byte array rather than null; RawImage raises no change notification.
        /// </summary>
        private global::System.Collections.Generic.IEnumerable<byte> _rawImage = new byte[0];
        private global::Elronex.AlphaControl.Application.ViewModels.MainMenuActionItem _startupAction;
        
        /// <summary>
        /// A new user is active, may change user and has an empty password; UserName, FirstName,
        /// LastName and Language stay null.
        /// </summary>
        public UserModel() {
            IsAllowedToChangeUser = true;
            IsActive = true;
            Password = string.Empty;
            // The rules are attached after the setters above have run, so those early
            // notifications happen while Error still returns an empty string; UserName and
            // Password are required and at most 256 characters, while FirstName and LastName are
            // only length-limited.
            _validation = this.WithValidations()
                .ValidateThat<IsRequired, string>(() => UserName)
                .ValidateThat<IsStringLength, string>(() => UserName, 256)
                .ValidateThat<IsRequired, string>(() => Password)
                .ValidateThat<IsStringLength, string>(() => Password, 256)
                .ValidateThat<IsStringLength, string>(() => FirstName, 256)
                .ValidateThat<IsStringLength, string>(() => LastName, 256);
        }
        
        /// <summary>
        /// Unlike the constructor, this fills every name field and Language with empty strings
        /// instead of null, and uses Guid.Empty as the ID.
        /// </summary>
        public static UserModel Empty() {
            return new UserModel {
                ID = System.Guid.Empty,
                FirstName = string.Empty,
                UserName = string.Empty,
                LastName = string.Empty,
                Password = string.Empty,
                Language = string.Empty
            };
        }
        
        /// <summary>
        /// Copies this model onto the given principal, which must not be null; Roles and
        /// AccessRights are read as they stand at the moment of the call.
        /// </summary>
        public void BuildPrincipal(IAppPrincipal principal) {
            var roleStringList = new List<string>();
            // Role names are copied in list order; an empty Roles list passes an empty array, so
            // ChangeRoles still runs.
            if (Roles.Any()) {
                Roles.ForEach(dbRole => roleStringList.Add(dbRole.Name));
            }
            principal.ChangeRoles(roleStringList.ToArray());
            // Only the rights' IDs are passed, not the Right objects.
            principal.ChangeAccessRights(AccessRights.Select(x => x.ID));
            principal.ChangeIdentity(new AppIdentity(this, Image, null, false));
            principal.StartupAction = StartupAction;
            principal.IsDeactivated = !IsActive;
            principal.IsAllowedToChangePassword = IsAllowedToChangePassword;
            principal.IsAllowedToLoginWithoutPassword = IsAllowedToLoginWithoutPassword;
            principal.IsChangeOfPasswordRequired = IsChangeOfPasswordRequired;
            principal.IsAllowedToChangeUser = IsAllowedToChangeUser;
            principal.IsAdministrator = IsAdministrator;
            principal.IsA2Controller = IsA2Controller;
            principal.Language = Language;
            // Kept last: the report display name is read back from principal.AppIdentity after
            // ChangeIdentity above has been given this user's identity.
            global::Elronex.AlphaControl.Reports.Domain.ReportInformation.Instance.UserDisplayName = principal.AppIdentity.DisplayName;
        }
        
        /// <summary>
        /// Replaces the rights list in place, keeping the first right for each ID: source IDs 1, 2,
        /// 1 leave two entries, 1 and 2. A null or empty source leaves the list empty.
        /// </summary>
        internal void ChangeAccessRights(IEnumerable<global::Elronex.AlphaService.Database.Right> sourceRights) {
            AccessRights.Clear();
            if (sourceRights != null && sourceRights.Any()) {
                foreach (var databaseRight in sourceRights) {
                    // Each check scans the list built so far, so the cost grows with the square of
                    // the source length.
                    if (!AccessRights.Any(x => x.ID == databaseRight.ID)) {
                        AccessRights.Add(databaseRight);
                    }
                }
            }
        }
        
        public System.Collections.Generic.List<global::Elronex.AlphaService.Database.Right> AccessRights {
            get {
                return this._accessRights;
            }
        }
        
        public string FirstName {
            get {
                return this._firstName;
            }
            // Every setter of this kind raises its notification even when the value is unchanged.
            set {
                this._firstName = value;
                NotifyOfPropertyChange(() => FirstName);
            }
        }
        
        /// <summary>
        /// Computed on each read from the three name fields; no change notification is raised for
        /// it when they change.
        /// </summary>
        public string DisplayName {
            get {
                return global::Elronex.AlphaControl.Domain.UserName.Format(FirstName, LastName, UserName);
            }
        }
        
        public System.Guid ID {
            get;
            set;
        }
        
        /// <summary>
        /// Image is what BuildPrincipal hands to AppIdentity; it is separate from RawImage, and
        /// this class never updates one from the other.
        /// </summary>
        public System.Windows.Media.ImageSource Image {
            get;
            set;
        }
        
        public bool IsAdministrator {
            get {
                return this._isAdministrator;
            }
            set {
                this._isAdministrator = value;
                NotifyOfPropertyChange(() => IsAdministrator);
            }
        }
        
        public bool IsAllowedToChangePassword {
            get {
                return this._isAllowedToChangePassword;
            }
            set {
                this._isAllowedToChangePassword = value;
                NotifyOfPropertyChange(() => IsAllowedToChangePassword);
            }
        }
        
        public bool IsAllowedToChangeUser {
            get {
                return this._isAllowedToChangeUser;
            }
            set {
                this._isAllowedToChangeUser = value;
                NotifyOfPropertyChange(() => IsAllowedToChangeUser);
            }
        }
        
        public bool IsAllowedToLoginWithoutPassword {
            get {
                return this._isAllowedToLoginWithoutPassword;
            }
            set {
                this._isAllowedToLoginWithoutPassword = value;
                NotifyOfPropertyChange(() => IsAllowedToLoginWithoutPassword);
            }
        }
        
        public bool IsA2Controller {
            get {
                return this._isA2Controller;
            }
            set {
                this._isA2Controller = value;
                NotifyOfPropertyChange(() => IsA2Controller);
            }
        }
        
        public bool IsChangeOfPasswordRequired {
            get {
                return this._isChangeOfPasswordRequired;
            }
            set {
                this._isChangeOfPasswordRequired = value;
                NotifyOfPropertyChange(() => IsChangeOfPasswordRequired);
            }
        }
        
        public bool IsActive {
            get {
                return this._isActive;
            }
            set {
                this._isActive = value;
                NotifyOfPropertyChange(() => IsActive);
            }
        }
        
        public string Language {
            get {
                return this._language;
            }
            set {
                this._language = value;
                NotifyOfPropertyChange(() => Language);
            }
        }
        
        public string LastName {
            get {
                return this._lastName;
            }
            set {
                this._lastName = value;
                NotifyOfPropertyChange(() => LastName);
            }
        }
        
        /// <summary>
        /// Stored as assigned; validation only checks that it is present and at most 256
        /// characters.
        /// </summary>
        public string Password {
            get {
                return this.password;
            }
            set {
                this.password = value;
                NotifyOfPropertyChange(() => Password);
            }
        }
        
        public System.Guid PersonID {
            get;
            set;
        }
        
        public System.Collections.Generic.IEnumerable<byte> RawImage {
            get {
                return this._rawImage;
            }
            set {
                this._rawImage = value;
            }
        }
        
        /// <summary>
        /// The list has no setter, so roles are added through this getter before BuildPrincipal
        /// reads their names.
        /// </summary>
        public System.Collections.Generic.List<global::Elronex.AlphaService.Database.Role> Roles {
            get {
                return this._listRoles;
            }
        }
        
        public System.Collections.Generic.List<global::Elronex.AlphaService.Database.UserSetting> Settings {
            get {
                return this._listSettings;
            }
        }
        
        /// <summary>
        /// Passed to the principal unchanged by BuildPrincipal.
        /// </summary>
        public global::Elronex.AlphaControl.Application.ViewModels.MainMenuActionItem StartupAction {
            get {
                return this._startupAction;
            }
            set {
                this._startupAction = value;
                NotifyOfPropertyChange(() => StartupAction);
            }
        }
        
        /// <summary>
        /// UserName feeds both the required-name validation and DisplayName.
        /// </summary>
        public string UserName {
            get {
                return this._userName;
            }
            set {
                this._userName = value;
                NotifyOfPropertyChange(() => UserName);
            }
        }
    }
}

#pragma warning restore 1591
