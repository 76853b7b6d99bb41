/*
 * Drives the user administration screen: it lists database users as editable user models, lets an
 * administrator edit names, password, language, startup module, image, state flags and access
 * rights, and writes them back through the base class's save pipeline. The constructor subscribes
 * to the event aggregator, builds the culture list and the license-dependent startup module list,
 * then loads the data collection. When the active record changes, the access-right checkbox models
 * are rebuilt from the application rights and the password boxes are cleared. On save,
 * OnBeforeSave copies fields, encrypts a typed password read from the attached view, and syncs
 * settings, states and the first role's rights into the database entity. CheckCanSave and
 * OnBeforeSave both read the view's password controls, so the view must be attached before they
 * run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Reports;
using Elronex.AlphaControl.Reports.Models;
using Elronex.AlphaControl.Services;
using Elronex.AlphaControl.ViewModels.Settings.GeneralSettings.UserSettings;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Licensing;
using NLog;
using WPFLocalizeExtension.Providers;
using DatabaseUser = Elronex.AlphaService.Database.User;
using DatabaseAlphaControl = Elronex.AlphaService.Database.AlphaControl;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.UserAdministration
{
    using System.Collections.ObjectModel;
    using System.Linq.Expressions;
    using AccessManagement;
    using AccessManagement.Interfaces;

    // Suppress NUnit warning from PartCreationPolicy since NonShared is necessary for export of users
#pragma warning disable 618

    [Export(typeof(UsersViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class UsersViewModel : DataViewModelBase<DatabaseUser, UserModel>, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Compared against record IDs in IsNotPredefinedAdmin, CheckCanDelete and
        /// SaveRolesAndPermissions to keep that one account from being deleted and from having its
        /// access rights changed.
        /// </summary>
        private readonly Guid PredefinedAdminId = new Guid("00000000-0000-0000-0000-000000000001");
        private readonly Logger _logger = NLogManager.GetLogger(typeof(UsersViewModel));
        /// <summary>
        /// Checkbox models for the active user; SetupHelpModelFor replaces the whole collection, so
        /// bindings only see the new one through the AccessRights notification.
        /// </summary>
        private ObservableCollection<AccessRightHelpModel> _accessRights;
        private readonly IAppPrincipal _principal;
        /// <summary>
        /// Set in OnViewAttached and holds the password boxes and scroll viewer; AddNewRecord and
        /// OnActiveRecordChanged skip their view work while it is null.
        /// </summary>
        private IUserView _view;
        private BindableCollection<CultureMenuViewModel> _cultures;
        private CultureMenuViewModel _currentCulture;
        /// <summary>
        /// Maps each startup module the license permits to its localized caption; filled once from
        /// the constructor, and Add throws on a repeated key.
        /// </summary>
        private readonly Dictionary<MainMenuActionItem, string> _availableStartupModules = new Dictionary<MainMenuActionItem, string>();
        /// <summary>
        /// The null-coalescing keeps any instance already set; the same aggregator is later handed
        /// to every CultureMenuViewModel built in GetCultures.
        /// </summary>
        private IEventAggregator _messenger;

        #endregion // Fields

        #region .ctor

        [ImportingConstructor]
        public UsersViewModel([Import] IAppPrincipal principal)
        {
            _principal = principal;
            _messenger = _messenger ?? ServiceLocator.Instance.Resolve<IEventAggregator>();
            // Dispose unsubscribes this same instance on its first call.
            _messenger.Subscribe(this);

            _cultures = new BindableCollection<CultureMenuViewModel>(GetCultures());
            InitDataCollection(false);
            // The list depends on the license resolved at this point and is not rebuilt later.
            LoadStartUpModules();

        }

        #endregion // .ctor

        #region Properties
        public ObservableCollection<AccessRightHelpModel> AccessRights
        {
            get { return _accessRights; }
        }
        public BindableCollection<CultureMenuViewModel> Cultures
        {
            get { return _cultures; }
            set { _cultures = value; }
        }
        /// <summary>
        /// The getter returns null, so nothing is pushed back into the password box; the setter
        /// stores the typed text on the active record, if any, and re-raises CanSave so
        /// CheckCanSave re-compares the two boxes.
        /// </summary>
        public string Password
        {
            set
            {
                if (ActiveRecord != null)
                {
                    ActiveRecord.Password = value;
                }

                NotifyOfPropertyChange(() => Password);
                NotifyOfPropertyChange(() => ConfirmedPassword);
                NotifyOfPropertyChange(() => CanSave);
            }
            get { return null; }

        }
        /// <summary>
        /// The confirmation text is not stored anywhere; setting it only raises notifications so
        /// CanSave is recomputed from the two password controls read directly from the view.
        /// </summary>
        public string ConfirmedPassword
        {
            set
            {
                NotifyOfPropertyChange(() => Password);
                NotifyOfPropertyChange(() => ConfirmedPassword);
                NotifyOfPropertyChange(() => CanSave);
            }
            get { return null; }
        }
        /// <summary>
        /// IDataErrorInfo is forwarded to the active record; with no active record, an empty string
        /// reports no error.
        /// </summary>
        public string Error
        {
            get { return ActiveRecord != null ? ActiveRecord.Error : String.Empty; }
        }

        /// <summary>
        /// Per-column validation is forwarded the same way, returning an empty string when nothing
        /// is selected.
        /// </summary>
        public string this[string columnName]
        {
            get { return ActiveRecord != null ? ActiveRecord[columnName] : String.Empty; }
        }

        /// <summary>
        /// Unsubscribes only while not yet disposed; the base call runs in both cases.
        /// </summary>
        public override void Dispose(bool disposing, bool disposed)
        {
            if (!disposed)
            {
                _messenger.Unsubscribe(this);

            }

            base.Dispose(disposing, disposed);
        }

        /// <summary>
        /// False with no active record, so bindings read false until a user other than the
        /// predefined admin is selected; re-notified from OnActiveRecordChanged.
        /// </summary>
        public bool IsNotPredefinedAdmin
        {
            get { return ActiveRecord != null && ActiveRecord.ID != PredefinedAdminId; }
        }

        public Dictionary<MainMenuActionItem, string> AvailableStartupModules
        {
            get { return _availableStartupModules; }
        }
        public CultureMenuViewModel CurrentCulture
        {
            get
            {
                return _currentCulture;
            }
            set
            {
                _currentCulture = value;
                // The culture's Name is written into Language only when it differs, so assigning
                // the culture the record already has leaves the record untouched; a null value
                // clears the selection without changing the record.
                if (_currentCulture != null && ActiveRecord != null && ActiveRecord.Language != CurrentCulture.Name)
                {
                    ActiveRecord.Language = CurrentCulture.Name;

                }
                NotifyOfPropertyChange(() => CurrentCulture);
            }
        }
        #endregion // Properties

        #region Methods

        public override void OnActiveRecordChanged(UserModel newActiveRecord)
        {
            base.OnActiveRecordChanged(newActiveRecord);

            if (ActiveRecord != null)
            {
                // A stored language not found in Cultures yields null from FirstOrDefault, which
                // clears the selection.
                CurrentCulture = Cultures.FirstOrDefault(c => c.CultureInfo.Name == ActiveRecord.Language);
                DiscardChanges();
            }

            if (newActiveRecord != null)
            {
                // The help model is rebuilt only for a non-null record, so AccessRights keeps the
                // previous checkboxes when the selection becomes null.
                SetupHelpModelFor(newActiveRecord);
            }
            NotifyOfPropertyChange(() => IsNotPredefinedAdmin);

            NotifyOfPropertyChange(() => Password);
            NotifyOfPropertyChange(() => ConfirmedPassword);
            // Clearing the boxes keeps one user's typed password from carrying over to the next
            // selected user.
            if (_view != null)
            {
                _view.ClearPassword();
            }
        }

        /// <summary>
        /// Caliburn coroutine: the image routine runs to completion first, then its
        /// ImageSizeLimitExceeded flag chooses between an error message and a notification that
        /// refreshes bindings on ActiveRecord.
        /// </summary>
        public IEnumerable<IResult> ChangeImage()
        {
            var routine = new ChangeImageOfUserModelRoutine(ActiveRecord);
            yield return routine;

            if (routine.ImageSizeLimitExceeded)
            {
                yield return new MessengerErrorRoutine("Image file has to be smaller than 100kBytes.");
            }
            else
            {
                NotifyOfPropertyChange(() => ActiveRecord);
            }
        }

        #region Save 

        /// <summary>
        /// Builds Right objects holding only the IDs of checked boxes and passes them to the
        /// model's ChangeAccessRights; OnBeforeSave calls this before SaveRolesAndPermissions reads
        /// source.AccessRights.
        /// </summary>
        private void SetAccessRightsForUser(UserModel ActiveRecord)
        {
            var fillingRights = AccessRights.Where(accessRightHelpModel => accessRightHelpModel.IsChecked).
                Select(accessRightHelpModel => new Right { ID = accessRightHelpModel.ID }).ToList();

            ActiveRecord.ChangeAccessRights(fillingRights);

        }

        #endregion // Save 

        /// <summary>
        /// Called from the constructor, so an override runs before a derived class's own
        /// constructor body; cultures are sorted by display name.
        /// </summary>
        protected virtual IEnumerable<CultureMenuViewModel> GetCultures()
        {
            return ResxLocalizationProvider.Instance.AvailableCultures.Select(culture => new CultureMenuViewModel(culture, _messenger)).OrderBy(culture => culture.DisplayName);
        }

        /// <summary>
        /// Compares the text in the two password boxes rather than the bound properties, which
        /// return null; two empty boxes match, so a record can be saved without a new password, and
        /// OnBeforeSave then keeps the stored one.
        /// </summary>
        protected override bool CheckCanSave()
        {
            var passwordControl = _view.GetPasswordControl().Password;
            var passwordConfirmationControl = _view.GetPasswordConfirmationControl().Password;

            return passwordControl == passwordConfirmationControl && base.CheckCanSave();
        }

        protected override IEnumerable<DatabaseUser> ReorderDataCollection()
        {
            // The three names are joined without a separator, so last name "Ab" with first name
            // "Cd" produces the same key as last name "A" with first name "Bcd".
            return DataCollection.AsEnumerable().OrderBy((x => x.Person.LastName + x.Person.FirstName + x.UserName), new NaturalComparer<string>());
        }

        protected override DatabaseUser ConvertToDatabaseObject(UserModel viewObject)
        {
            return UserMapper.ToDatabaseUser(viewObject);
        }

        protected override bool GetFilterResultForItem(DatabaseUser item, string searchPhrase)
        {
            // Case-insensitive substring match; a hit in first name, last name or user name keeps
            // the item.
            return item.Person.FirstName.Contains(searchPhrase, StringComparison.OrdinalIgnoreCase)
                   || item.Person.LastName.Contains(searchPhrase, StringComparison.OrdinalIgnoreCase)
                   || item.UserName.Contains(searchPhrase, StringComparison.OrdinalIgnoreCase);
        }

        protected override void OnViewAttached(object view, object context)
        {
            _view = (IUserView)view;
            base.OnViewAttached(view, context);
        }

        public override IEnumerable<IResult> AddNewRecord()
        {
            // The detail form is scrolled to the top before the base class creates the new record,
            // so its first fields are in view.
            if (_view != null && _view.ContentScrollViewer != null)
            {
                _view.ContentScrollViewer.ScrollToTop();
            }
            return base.AddNewRecord();
        }

        protected override bool CheckCanDelete()
        {
            var canDeleteSuper = true;

            // With no active record only the base and visibility checks apply.
            if (ActiveRecord != null)
            {
                // You may not delete the pre-defined Admin
                // nor the admin currently registered
                canDeleteSuper = ActiveRecord.ID != PredefinedAdminId && ActiveRecord.ID != _principal.AppIdentity.Id;
            }

            // Deletion needs the base condition, a visible detail area, and a record that is
            // neither the predefined admin nor the identity currently logged in.
            return base.CheckCanDelete() && canDeleteSuper && IsDetailsVisibile;
        }

        protected override UserModel ConvertToViewObject(DatabaseUser databaseObject)
        {
            return UserMapper.ToUserModel(databaseObject);
        }

        protected override UserModel CreateEmptyViewObject()
        {
            var user = UserModel.Empty();
            // New users start with en-GB, which SaveUserSettings later stores as their language
            // setting.
            user.Language = "en-GB";
            return user;
        }

        protected override void OnBeforeInsert(DatabaseUser record)
        {
            // Generate new Person object
            record.Person = new Person();

            // The Person must be set before the base insert so the new user has its own Person
            // entity for the name fields OnBeforeSave writes.
            base.OnBeforeInsert(record);
        }

        protected override void OnBeforeDelete(DatabaseUser record)
        {

            // Deletes the linked Person through its own repository, attaching an object that
            // carries only the ID instead of loading it.
            using (var rep = new DatabaseRepository<Person>(true, true, true))
            {
                var personToDelete = new Person { ID = record.PersonID };
                rep.Attach(personToDelete);
                rep.Delete(personToDelete);
                // A failing SaveChanges is logged at debug level and swallowed, so the base delete
                // of the user still runs.
                try
                {
                    rep.SaveChanges();
                }
                catch (Exception exception)
                {
                    _logger.Debug(exception.Message);
                }
            }
            base.OnBeforeDelete(record);
        }

        private void SaveUserSettings(UserModel source, DatabaseUser destination, DatabaseAlphaControl context)
        {
            using (var dbSetting = new DatabaseRepository<UserSetting>(context))
            {
                SetSetting(destination, dbSetting, UserSettingOptions.Language, source.Language);
                // The startup action is stored as its integer value in text, e.g. an enum value of
                // 3 becomes "3"; both settings go through a repository built on the caller's
                // context.
                SetSetting(destination, dbSetting, UserSettingOptions.StartModule, ((int)source.StartupAction).ToString());
            }
        }

        protected override IEnumerable<Expression<Func<DatabaseUser, object>>> GetNavigationProperties()
        {
            // Specify navigation property expressions for the Repository context
            yield return user => user.Person;
            // Settings, states, roles and each role's rights are listed so the repository context
            // includes them; SetSetting, SetState and SaveRolesAndPermissions navigate these
            // collections, and the filter and sort read Person.
            yield return user => user.UserSettings;
            yield return user => user.UserStates;
            yield return user => user.Roles;
            yield return user => user.Roles.Select(role => role.Rights);
        }

        protected override void OnBeforeSave(UserModel source, DatabaseUser destination, DatabaseAlphaControl context)
        {
            // Set AccessRights
            SetAccessRightsForUser(source);

            destination.Person.LastName = source.LastName;
            destination.Person.FirstName = source.FirstName;
            destination.UserName = source.UserName;
            // An empty box leaves the stored password unchanged; typed text is AES-encrypted into
            // the entity and the box is then cleared so it is not written again on the next save.
            if (!String.IsNullOrEmpty(_view.GetPasswordControl().Password))
            {
                destination.Password = _view.GetPasswordControl().Password.EncryptWithAes();
                _view.GetPasswordControl().Password = string.Empty;
            }

            // Image bytes are copied only when present; a null image keeps whatever image the
            // entity already has.
            if (source.RawImage != null)
            {
                destination.UserImage = source.RawImage.ToArray();
            }

            SaveUserSettings(source, destination, context);
            // Runs after SetAccessRightsForUser at the top of this method, so source.AccessRights
            // already reflects the checkboxes.
            SaveRolesAndPermissions(source, destination, context);

            base.OnBeforeSave(source, destination, context);
        }

        private LicenseTypes GetLicenseType()
        {
            // A license without a type counts as demo mode.
            return ServiceLocator.Instance.Resolve<IAlphaControlLicense>().LicenseType ?? LicenseTypes.DemoMode;
        }

        private DeviceTypes GetSupportedDevices()
        {
            // A license without device flags supports no devices, which adds no per-device
            // modules.
            return ServiceLocator.Instance.Resolve<IAlphaControlLicense>().SupportedDevices ?? DeviceTypes.None;
        }

        /// <summary>
        /// The navigator entry is always added; demo and limited licenses add the main module,
        /// while unlimited and limited licenses add per-device modules by flag. For example,
        /// LimitedDevices with the Alpha and M1 flags gives 1 + 1 + 2 + 3 = 7 entries.
        /// </summary>
        protected virtual void LoadStartUpModules()
        {
            AvailableStartupModules.Add(MainMenuActionItem.Nothing, Resources.SettingsUserOptionsStartupModuleNavigator);

            var licenseType = GetLicenseType();

            //The license allows AlphaControl starting
            if (licenseType.IsIn(LicenseTypes.DemoMode, LicenseTypes.LimitedDevices))
            {
                AvailableStartupModules.Add(MainMenuActionItem.AlphaControl, Resources.MainMenuItemAlphaControlHeader);
            }

            //The license allows tool settings
            if (licenseType.IsIn(LicenseTypes.Unlimited, LicenseTypes.LimitedDevices))
            {
                var supportedDevices = GetSupportedDevices();

                if (supportedDevices.HasFlag(DeviceTypes.Alpha))
                {
                    AvailableStartupModules.Add(MainMenuActionItem.AlphaTagWriter, Resources.MainMenuItemAlphaTagWriterHeader);
                    AvailableStartupModules.Add(MainMenuActionItem.AlphaLink, Resources.MainMenuItemAlphaLinkHeader);
                }

                if (supportedDevices.HasFlag(DeviceTypes.G1))
                {
                    AvailableStartupModules.Add(MainMenuActionItem.G1TagWriter, Resources.MainMenuItemG1TagWriterHeader);
                    AvailableStartupModules.Add(MainMenuActionItem.G1Configuration, Resources.MainMenuItemG1ConfigHeader);
                    AvailableStartupModules.Add(MainMenuActionItem.G1Datalog, Resources.MainMenuItemG1DataLogHeader);
                }

                if (supportedDevices.HasFlag(DeviceTypes.SLS))
                {
                    AvailableStartupModules.Add(MainMenuActionItem.SlsConfiguration, Resources.MainMenuItemSingleLineScoutHeader);
                }

                if (supportedDevices.HasFlag(DeviceTypes.M1))
                {
                    AvailableStartupModules.Add(MainMenuActionItem.M1TagWriter, Resources.MainMenuItemM1TagWriterHeader);
                    AvailableStartupModules.Add(MainMenuActionItem.M1Configuration, Resources.MainMenuItemM1ConfigHeader);
                    AvailableStartupModules.Add(MainMenuActionItem.M1Datalog, Resources.MainMenuItemM1DataLogHeader);
                }
            }
        }

        private void SaveRolesAndPermissions(UserModel source, DatabaseUser destination, DatabaseAlphaControl context)
        {
            // source means user model

            using (var dbStates = new DatabaseRepository<UserState>(context))
            {
                SetState(destination, dbStates, UserStateOptions.IsAdministrator, source.IsAdministrator);
                SetState(destination, dbStates, UserStateOptions.IsAllowedToChangePassword, source.IsAllowedToChangePassword);
                SetState(destination, dbStates, UserStateOptions.IsAllowedToChangeUser, source.IsAllowedToChangeUser);
                SetState(destination, dbStates, UserStateOptions.IsAllowedToLoginWithoutPassword, source.IsAllowedToLoginWithoutPassword);
                SetState(destination, dbStates, UserStateOptions.IsA2Controller, source.IsA2Controller);
                SetState(destination, dbStates, UserStateOptions.IsChangeOfPasswordRequired, source.IsChangeOfPasswordRequired);
                // The deactivated state stores the inverse of IsActive.
                SetState(destination, dbStates, UserStateOptions.IsDeactivated, !source.IsActive);
            }

            // Do not change access rights of pre-defined user
            if (destination.ID == PredefinedAdminId)
            {
                // States of the predefined admin are still synced above, but its roles and rights
                // are left as they are.
                return;
            }

            // create a custom role, if the destinationuser has no custom role yet.
            if (!destination.Roles.Any())
            {
                // A user without roles gets a personal role sharing the user's ID and named after
                // the user; only the first role is edited below, so rights on any further roles
                // stay unchanged.
                destination.Roles.Add(new Role { ID = destination.ID, Name = destination.UserName });
            }

            using (var dbRights = new DatabaseRepository<Right>(context))
            {
                // remove all unchecked access rights
                foreach (var rightItem in destination.Roles.First().Rights.Where(item => source.AccessRights.All(x => x.ID != item.ID)).ToArray())
                {
                    destination.Roles.First().Rights.Remove(rightItem);
                }

                // add checked AccessRights to Rights-Collection
                foreach (var accessRight in source.AccessRights)
                {
                    var rightId = accessRight.ID;
                    // Only rights the role lacks are fetched, one repository lookup per ID, and
                    // IDs the repository does not return are skipped.
                    if (destination.Roles.First().Rights.All(x => x.ID != rightId))
                    {
                        // Do not use linq with huge data-database objects, otherwise an out of memory exceptions occurs...
                        var right = dbRights.FirstOrDefault(x => x.ID == accessRight.ID);
                        if (right != null)
                        {
                            destination.Roles.First().Rights.Add(right);
                        }
                    }
                }

            }
        }

        protected override bool CanSaveActiveRecord()
        {
            // Saving is refused when another user already has the same user name ignoring case,
            // e.g. renaming to "ADMIN" while "admin" exists; the record itself is excluded by ID.
            return DataCollection.Where(user => user.ID != ActiveRecord.ID)
                                 .All(user => !user.UserName.Equals(ActiveRecord.UserName, StringComparison.OrdinalIgnoreCase));
        }

        protected override string GetSaveActiveRecordNotPossibleText()
        {
            return Resources.SettingsUserCantSaveText;
        }

        protected override void OnAfterSave(UserModel source, DatabaseUser destination, DatabaseAlphaControl context)
        {
            // If the user was edited that has been logged in,
            // the settings have to be initialized in order to take effect
            if (source.ID == _principal.AppIdentity.Id)
            {
                // Editing the logged-in account starts a relogin message as a coroutine without
                // waiting for it and appends a note to the success text.
                var routine = new MessengerInfoRoutine("Please relogin");
                Coroutine.BeginExecute(routine.GetEnumerator());
                AdditionalOnSaveSuccessText = Environment.NewLine + Resources.SettingsUsersAdditionalSaveMessage;
            }
            base.OnAfterSave(source, destination, context);

            // The saved entity's ID is copied back to the view model so the header view shows the
            // stored record.
            if (destination != null)
            {
                // Set ID explicitly to destination object, in order to update the headerview control
                source.ID = destination.ID;
            }
        }

        /// <summary>
        /// Given a string value to a Profile setting (inserts or update)
        /// </summary>
        /// <param name="user">The user to attach the setting to</param>
        /// <param name="dbSetting">The repository used to insert new settings</param>
        /// <param name="opt">The option to set</param>
        /// <param name="value">The value to save</param>
        private static void SetSetting(DatabaseUser user, DatabaseRepository<UserSetting> dbSetting, UserSettingOptions opt, string value)
        {
            // Settings are keyed by the option's integer value; a missing one is inserted and
            // attached to the user, and the value is written in both cases.
            var sett = user.UserSettings.FirstOrDefault(x => x.Key == (int)opt);

            if (sett == null)
            {
                sett = new UserSetting { Key = (int)opt };
                dbSetting.Insert(sett);
                user.UserSettings.Add(sett);
            }

            sett.Value = value;
        }

        /// <summary>
        /// Creates or deletes the in-certain state (if the value is true, then creates else removes)
        /// </summary>
        /// <param name="user">The user to attach this state to</param>
        /// <param name="dbStates">The repository used to look up the state</param>
        /// <param name="opt">The state of user</param>
        /// <param name="state">The state value to save</param>
        private static void SetState(DatabaseUser user, DatabaseRepository<UserState> dbStates, UserStateOptions opt, bool state)
        {

            var stateKey = UserState.ToKey(opt);

            // Acts only when the wanted state differs from the user's current membership; enabling
            // looks the state row up by key in the repository instead of creating one.
            if (state != user.UserStates.Any(x => x.ID.Equals(stateKey)))
            {
                if (state)
                {
                    var userState = dbStates.FirstOrDefault(x => x.ID.Equals(stateKey));
                    user.UserStates.Add(userState);
                    return;
                }
                // Disabling removes the linked state row from the user's collection.
                var userStateToRemove = user.UserStates.FirstOrDefault(x => x.ID.Equals(stateKey));
                user.UserStates.Remove(userStateToRemove);
            }
        }
        /// <summary>
        /// One checkbox per application right, checked when the user's rights contain its ID; a
        /// user with no rights gets every box unchecked.
        /// </summary>
        private void SetupHelpModelFor(UserModel activeUser)
        {
            var helpModel = new List<AccessRightHelpModel>();

            foreach (var rightItem in AccessManager.Instance.ApplicationRights)
            {
                var theRightItem = new AccessRightHelpModel { ID = rightItem.ID, Name = rightItem.ToString() };
                if (activeUser.AccessRights != null && activeUser.AccessRights.Any())
                {
                    theRightItem.IsChecked = activeUser.AccessRights.ToList().Exists(r => r.ID == theRightItem.ID);
                }
                theRightItem.PropertyChanged += HelpModelOnPropertyChanged;
                helpModel.Add(theRightItem);

            }

            // Handlers on the old models are detached before the collection is replaced, so
            // discarded models no longer reach the active record.
            if (_accessRights != null && _accessRights.Any())
                foreach (var accessRightHelpModel in _accessRights)
                    accessRightHelpModel.PropertyChanged -= HelpModelOnPropertyChanged;

            _accessRights = new ObservableCollection<AccessRightHelpModel>(helpModel);

            NotifyOfPropertyChange(() => AccessRights);
        }

        private void HelpModelOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (ActiveRecord != null)
            {
                // An empty property name is the INotifyPropertyChanged signal that all properties
                // changed, so everything bound to the record refreshes after a checkbox toggle.
                ActiveRecord.NotifyOfPropertyChange(() => string.Empty);
            }
        }
        public void PrintAll()
        {
            // Maps each user in DataCollection to a report model; the preview's owner is the view
            // cast to Window, which is null if the view is not a Window.
            var rep = new ListAllUsersReport(DataCollection.Select(user => UserMapper.ToReportModel(user)).ToList());
            ReportHelper.ShowPrintPreview(GetView() as Window, rep);
        }
        #endregion // Methods

        #region AccessRightHelpModel

        /// <summary>
        /// Checkbox row for one application right; ID links it to the Right built in
        /// SetAccessRightsForUser, and each change of a row reaches the active user through
        /// HelpModelOnPropertyChanged.
        /// </summary>
        public class AccessRightHelpModel : PropertyChangedBase
        {
            public Guid ID { get; set; }

            private string _roleName;
            public string Name
            {
                get { return _roleName; }
                set
                {
                    _roleName = value;
                    NotifyOfPropertyChange(() => Name);
                }
            }

            private bool _isChecked;
            public bool IsChecked
            {
                get { return _isChecked; }
                set
                {
                    _isChecked = value;
                    NotifyOfPropertyChange(() => IsChecked);
                }
            }
        }

        #endregion // AccessRightHelpModel
    }
}
