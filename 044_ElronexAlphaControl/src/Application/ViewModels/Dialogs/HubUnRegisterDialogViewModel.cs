/*
 * Two dialog view models for hub configuration prompts, one offering Now or Cancel and one
 * offering Now, Later or Cancel. Each button method invokes its matching caller-supplied action
 * with a null-conditional call, so an unset action makes the button do nothing. Neither class
 * holds other state, so what each choice does is decided entirely by the actions set before the
 * dialog is shown.
 */
using System;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    [Export(typeof(HubConfigAcceptUnregisterDialogViewModel))]
    public sealed class HubConfigAcceptUnregisterDialogViewModel :
        ViewModelBase,
        IModelDialogViewModel
    {
        #region Properties
        public Action NowAction { get; set; }

        public Action CancelAction { get; set; }
        #endregion

        public void Now()
        {
            NowAction?.Invoke();
        }

        public void Cancel()
        {
            CancelAction?.Invoke();
        }
    }

    [Export(typeof(HubConfigAcceptComputerNameDialogViewModel))]
    public sealed class HubConfigAcceptComputerNameDialogViewModel :
        ViewModelBase,
        IModelDialogViewModel
    {
        #region Properties
        public Action NowAction { get; set; }

        public Action LaterAction { get; set; }

        public Action CancelAction { get; set; }
        #endregion

        public void Now()
        {
            NowAction?.Invoke();
        }

        public void Later()
        {
            LaterAction?.Invoke();
        }

        public void Cancel()
        {
            CancelAction?.Invoke();
        }
    }
}
