using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Services.Validation;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.UserAdministration
{
	/// <summary>
	/// ViewModel of view "MyAccount"
	/// </summary>
	[Export(typeof(MyAccountViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class MyAccountViewModel : ViewModelBase, IDataErrorInfo
	{
		#region FIELDS

		private readonly IAppPrincipal _principal;
		private UserModel _activeRecord;
		private readonly IDatabaseRepository<User> _userRepository;
		private User _dbUser;
		private readonly NLog.Logger _logger;

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Model of selected Record
		/// </summary>
		public UserModel ActiveRecord
		{
			get => _activeRecord;
			set
			{
				_activeRecord = value;
				NotifyOfPropertyChange(() => ActiveRecord);
			}
		}

		/// <summary>
		/// Saves the entered password.
		/// </summary>
		public void SaveNewPassword()
		{
			if (CanSaveNewPassword)
			{
				// The confirmed and new passwords are equal at this point, so encrypting
				// ConfirmedPassword stores the entered password; the encrypted value goes to both
				// the database entity and the bound model.
				_dbUser.Password = ActiveRecord.Password = ConfirmedPassword.EncryptWithAes();
				_userRepository.SaveChanges();
				IsChangingPassword = false;
			}

			// Resets UI controls, because when NewPassword , ConfirmedPassword was wrong if exists.
			_view.ResetControls();

			// Clearing both fields makes them fail the minimum length of 5, so CanSaveNewPassword
			// is false until the user types again.
			ConfirmedPassword = string.Empty;
			NewPassword = string.Empty;
		}

		private bool _isChangingPassword;
		private IDataView _view;
		private string _newPassword;
		private string _confirmedPassword;

		/// <summary>
		/// Gets or sets if principal is currently changing his password.
		/// </summary>
		public bool IsChangingPassword
		{
			get => _isChangingPassword;
			set
			{
				_isChangingPassword = value;
				NotifyOfPropertyChange(() => IsChangingPassword);
			}
		}

		/// <summary>
		/// Gets and sets the new password the principal wants to use.
		/// </summary>
		public string NewPassword
		{
			get => _newPassword;
			set
			{
				_newPassword = value;
				NotifyOfPropertyChange(() => NewPassword);
			}
		}

		/// <summary>
		/// Gets and sets the confirmed password the principal wants to use.
		/// </summary>
		public string ConfirmedPassword
		{
			get => _confirmedPassword;
			set
			{
				_confirmedPassword = value;
				NotifyOfPropertyChange(() => ConfirmedPassword);
			}
		}

		#endregion

		#region CONSTRUCTOR

		/// <summary>
		/// Default construtor.
		/// </summary>
		[ImportingConstructor]
		public MyAccountViewModel([Import] IAppPrincipal principal)
		{
			_logger = NLogManager.GetLogger(GetType());
			_principal = principal;
			// Each instance creates its own repository, so SaveChanges affects only entities
			// loaded through it, such as _dbUser.
			_userRepository = new DatabaseRepository<User>(true, true, true);
			SetActiveUser();

			// Created after SetActiveUser; until then _validation is null and the Error property
			// and the indexer report no errors.
			InitValidators();
		}

		private void InitValidators()
		{
			_validation = this.WithValidations()
			                  .ValidateThat<IsStringLengthInRange, string>(() => NewPassword, 5, 256)
			                  .ValidateThat<IsStringLengthInRange, string>(() => ConfirmedPassword, 5, 256);
		}

		#endregion

		#region METHODS

		/// <summary>
		/// Gets the value if new password was confirmed correctly.
		/// </summary>
		public bool CanSaveNewPassword => string.IsNullOrEmpty(Error) && NewPassword == ConfirmedPassword;

		private IValidationHelper _validation;

		/// <summary>
		/// Returns the error message if validation fails. String.Empty if not.
		/// </summary>
		/// <returns>The error message.</returns>
		public string Error
		{
			get
			{
				if (_validation != null)
				{
					_validation.Validate();
					return _validation.GetErrorsAsString();
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the value if the entered password was confirmed correctly.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				if (_validation != null)
				{
					// WPF queries this indexer whenever a bound field changes, so raising the
					// notification here keeps the save button state in step with the inputs.
					NotifyOfPropertyChange(() => CanSaveNewPassword);
					_validation.Validate(columnName);
					return _validation.GetErrorsAsString(columnName);
				}

				return string.Empty;
			}
		}



		/// <summary>
		/// Sets the active user from the database by the principal's identity.
		/// </summary>
		private void SetActiveUser()
		{
			_dbUser = _userRepository.FirstOrDefault(u => u.ID == _principal.AppIdentity.Id);

			// When no user matches, ActiveRecord and _dbUser stay null, and SaveNewPassword and
			// ChangeImage will throw when they use them.
			if (_dbUser != null)
				ActiveRecord = UserMapper.ToUserModel(_dbUser);
			else
				_logger.Error("Unable to get database user by given AppIdentity.ID", _principal.AppIdentity.Id);
		}

		/// <summary>
		/// Toggles the password change mode.
		/// </summary>
		public void ToggleShowChangePassword()
		{
			IsChangingPassword = !IsChangingPassword;
		}

		/// <summary>
		/// Validation.
		/// </summary>
		/// <returns>bool</returns>
		public bool CanToggleShowChangePassword()
		{
			return _principal.IsAllowedToChangePassword || _principal.IsAdministrator;
		}

		/// <summary>
		/// Changes the image.
		/// </summary>
		public System.Collections.Generic.IEnumerable<Caliburn.Micro.IResult> ChangeImage()
		{
			var routine = new ChangeImageOfUserModelRoutine(ActiveRecord);
			yield return routine;

			// The routine reports the size check; on failure nothing is written to the database.
			if (routine.ImageSizeLimitExceeded)
				yield return new MessengerErrorRoutine("Image file has to be smaller than 100kBytes.");
			else
			{
				// Refreshes the signed-in principal from the model so the new image appears
				// outside this page too.
				ActiveRecord.BuildPrincipal(_principal);

				_dbUser.UserImage = ActiveRecord.RawImage.ToArray();

				_userRepository.SaveChanges();

				NotifyOfPropertyChange(() => ActiveRecord);
			}
		}

		protected override void OnViewAttached(object view, object context)
		{
			// Null if the view does not implement IDataView, in which case SaveNewPassword throws
			// at ResetControls.
			_view = view as IDataView;
			base.OnViewAttached(view, context);
		}

		#endregion
	}
}
