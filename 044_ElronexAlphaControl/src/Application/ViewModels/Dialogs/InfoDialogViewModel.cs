/*
 * Carries the header and message for an information dialog and runs OkAction on Ok when one is
 * set.
 */
using System;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    [Export(typeof(InfoDialogViewModel))]
    public sealed class InfoDialogViewModel : ViewModelBase, IModelDialogViewModel
    {
        public string Header { get; set; }
        public string Message { get; set; }
        public Action OkAction { get; set; }
        public bool IsOkButtonVisible { get; set; }

        /// <summary>
        /// The button is visible by default, and passing false hides it; IsOkButtonVisible is an
        /// auto-property, so changing it later raises no change notification.
        /// </summary>
        public InfoDialogViewModel(bool isOkButtonVisibile = true)
        {
            IsOkButtonVisible = isOkButtonVisibile;
        }

        public void Ok()
        {
            if (OkAction != null)
                OkAction();
        }
    }
}
