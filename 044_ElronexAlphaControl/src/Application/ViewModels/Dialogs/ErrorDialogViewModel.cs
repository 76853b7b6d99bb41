/*
 * Carries the header and message for an error dialog and runs the caller's OkAction on Ok, doing
 * nothing if no action was set.
 */
using System;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    [Export(typeof(ErrorDialogViewModel))]
    public sealed class ErrorDialogViewModel : ViewModelBase, IModelDialogViewModel
    {
        public string Header { get; set; }
        public string Message { get; set; }
        public Action OkAction { get; set; }

        public void Ok()
        {
            if (OkAction != null)
                OkAction();
        }
    }
}
