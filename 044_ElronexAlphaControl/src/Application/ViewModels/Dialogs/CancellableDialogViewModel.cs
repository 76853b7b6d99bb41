/*
 * Dialog view model that shows a header and message and, on Cancel, runs the caller-supplied
 * CancelAction if one is set; with none set, Cancel does nothing.
 */
using System;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    [Export(typeof(CancellableDialogViewModel))]
    public sealed class CancellableDialogViewModel :
        ViewModelBase,
        IModelDialogViewModel
    {
        #region Properties

        public string Header { get; set; }

        public string Message { get; set; }

        public Action CancelAction { get; set; }

        #endregion

        public void Cancel()
        {
            if (CancelAction != null)
            {
                CancelAction();
            }
        }
    }
}
