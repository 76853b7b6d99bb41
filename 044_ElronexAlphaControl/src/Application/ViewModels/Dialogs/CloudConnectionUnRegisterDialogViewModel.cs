/*
 * Holds the state of a cloud connection deregistration dialog: a status and a registration error,
 * both raising change notification so the view follows them. The Set methods move the status and
 * keep the error consistent with it, clearing it to None for Deregistering and Succeeded and
 * storing the given error only for Failed. Cancel and Ok run caller-supplied actions when set.
 */
using System;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    [Export(typeof(CloudConnectionUnRegisterDialogViewModel))]
    public sealed class CloudConnectionUnRegisterDialogViewModel :
        ViewModelBase,
        IModelDialogViewModel
    {
        #region Fields

        private CloudConnectionUnRegisterDialogStatus _status;
        private CloudConnectionUnRegisterDialogRegistrationError _registrationError;

        #endregion

        #region Properties

        public Action CancelAction { get; set; }

        public Action OkAction { get; set; }

        public CloudConnectionUnRegisterDialogStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                NotifyOfPropertyChange(() => Status);
            }
        }

        public CloudConnectionUnRegisterDialogRegistrationError RegistrationError
        {
            get { return _registrationError; }
            set
            {
                _registrationError = value;
                NotifyOfPropertyChange(() => RegistrationError);
            }
        }

        #endregion

        public void SetDeregistering()
        {
            Status = CloudConnectionUnRegisterDialogStatus.Deregistering;
            RegistrationError = CloudConnectionUnRegisterDialogRegistrationError.None;
        }

        public void SetError(CloudConnectionUnRegisterDialogRegistrationError error)
        {
            Status = CloudConnectionUnRegisterDialogStatus.Failed;
            RegistrationError = error;
        }

        public void SetSuccess()
        {
            Status = CloudConnectionUnRegisterDialogStatus.Succeeded;
            RegistrationError = CloudConnectionUnRegisterDialogRegistrationError.None;
        }

        /// <summary>
        /// Both buttons do nothing when their action is null; neither changes the status or closes
        /// the dialog here, which is left to the actions.
        /// </summary>
        public void Cancel()
        {
            if (CancelAction != null)
            {
                CancelAction();
            }
        }

        public void Ok()
        {
            if (OkAction != null)
            {
                OkAction();
            }
        }
    }
}
