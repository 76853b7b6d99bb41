/*
 * Drives a required password-change dialog whose password boxes live in the view. When the view
 * attaches, the view model keeps it and listens to both boxes' PasswordChanged events, re-raising
 * CanChangePassword so the change button is enabled only when both boxes are non-empty and equal.
 * ChangePassword runs the caller's OkAction, which can read NewPassword straight from the view;
 * Cancel hides the modal dialog and then logs the user out.
 */
using System;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    public class ChangePasswordDialogViewModel : ViewModelBase,
        IModelDialogViewModel
    {
        #region Properties

        public string Header { get; private set; }

        public Action OkAction { get; set; }

        #endregion

        public void ChangePassword()
        {
            if (OkAction != null)
            {
                OkAction();
            }
        }

        public void Cancel()
        {
            var eventAggregator = IoC.Get<IEventAggregator>();
            eventAggregator.Publish(new ShellModalDialogHideMessage());
            eventAggregator.Publish(new UserLogoutMessage());
        }

        public bool CanChangePassword
        {
            get { return (!string.IsNullOrEmpty(_view.NewPassword.Password) &&
                          !string.IsNullOrEmpty(_view.RepeatPassword.Password) &&
                          _view.RepeatPassword.Password == _view.NewPassword.Password); }
        }

        public string NewPassword 
        { 
            get { return _view.NewPassword.Password; } 
        }

        public ChangePasswordDialogViewModel()
        {
            Header = Elronex.AlphaControl.Properties.Resources.PasswordChangeRequiredDialogHeader;
        }

        /// <summary>
        /// CanChangePassword and NewPassword read _view, so they rely on this having run; the cast
        /// throws if the view is not an IChangePasswordDialogView.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            _view = (IChangePasswordDialogView)view;
            _view.NewPassword.PasswordChanged += PasswordChanged;
            _view.RepeatPassword.PasswordChanged += PasswordChanged;

            base.OnViewAttached(view, context);
        }

        private void PasswordChanged(object sender, RoutedEventArgs e)
        {
            NotifyOfPropertyChange(() => CanChangePassword);
        }

        #region members
        private IChangePasswordDialogView _view;
        #endregion
    }
}
