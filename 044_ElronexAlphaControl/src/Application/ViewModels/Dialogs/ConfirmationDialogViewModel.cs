/*
 * Holds the header, message, icon and optional check box state for a yes/no confirmation dialog.
 * Each button runs the matching callback supplied by the caller, and an unset callback makes that
 * button do nothing.
 */
using System;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    [Export(typeof(ConfirmationDialogViewModel))]
    public sealed class ConfirmationDialogViewModel : ViewModelBase, IModelDialogViewModel
    {
        public string Header { get; set; }
        public string Message { get; set; }
        public ConfirmationDialogIcon Icon { get; set; }

        public string CheckBoxText { get; set; }
        public bool IsChecked { get; set; }
        
        public Action YesAction { get; set; }
        public Action NoAction { get; set; }

        public void Yes()
        {
            if (YesAction != null)
                YesAction();
        }

        public void No()
        {
            if (NoAction != null)
                NoAction();
        }
    }
}
