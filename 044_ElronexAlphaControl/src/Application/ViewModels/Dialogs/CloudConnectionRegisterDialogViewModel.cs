/*
 * Holds the state of a cloud-connection registration dialog. Callers move it between Registering,
 * Failed and Succeeded through the Set methods, and each of those methods writes both Status and
 * RegistrationError, so both notifications reach the view. Ok and Cancel only forward to callbacks
 * that the owner assigns.
 */
using System;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
	[Export(typeof(CloudConnectionRegisterDialogViewModel))]
	public sealed class CloudConnectionRegisterDialogViewModel : ViewModelBase, IModelDialogViewModel
	{
		public Action CancelAction { get; set; }

		public Action OkAction { get; set; }

		public CloudConnectionRegisterDialogViewModel(string code)
		{
			_code = code;
		}

		public CloudConnectionRegisterDialogStatus Status
		{
			get { return _status; }
			set
			{
				_status = value;
				NotifyOfPropertyChange(() => Status);
			}
		}

		public CloudConnectionRegisterDialogRegistrationError RegistrationError
		{
			get { return _registrationError; }
			set
			{
				_registrationError = value;
				NotifyOfPropertyChange(() => RegistrationError);
			}
		}

		/// <summary>
		/// Clears any earlier error, so that a retry after a failure does not keep showing the old
		/// error while it registers.
		/// </summary>
		public void SetRegistering()
		{
			Status = CloudConnectionRegisterDialogStatus.Registering;
			RegistrationError = CloudConnectionRegisterDialogRegistrationError.None;
		}

		/// <summary>
		/// The error that is passed in is shown alongside the Failed status; success and
		/// registering always reset it to None.
		/// </summary>
		public void SetError(CloudConnectionRegisterDialogRegistrationError error)
		{
			Status = CloudConnectionRegisterDialogStatus.Failed;
			RegistrationError = error;
		}

		public void SetSuccess()
		{
			Status = CloudConnectionRegisterDialogStatus.Succeeded;
			RegistrationError = CloudConnectionRegisterDialogRegistrationError.None;
		}

		public void Cancel()
		{
			// If the owner never set CancelAction, Cancel does nothing.
			CancelAction?.Invoke();
		}

		public void Ok()
		{
			OkAction?.Invoke();
		}

		private CloudConnectionRegisterDialogStatus _status;
		private CloudConnectionRegisterDialogRegistrationError _registrationError;
		private readonly string _code;
	}

}
