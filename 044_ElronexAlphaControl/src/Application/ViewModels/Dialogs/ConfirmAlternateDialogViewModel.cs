/*
 * Confirmation dialog with yes, no and two alternate buttons, each of whose methods runs its
 * caller-supplied action only when set. Texts, icon and the checkbox state are plain
 * auto-properties with no change notification, so the view sees the values present when it binds;
 * IsChecked holds the checkbox state for callers to read.
 */
using System;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    [Export(typeof(ConfirmAlternateDialogViewModel))]
    public sealed class ConfirmAlternateDialogViewModel :
        ViewModelBase,
        IModelDialogViewModel
    {
        #region Properties

        public string Header { get; set; }

        public string Message { get; set; }

        public string AlternateMessage { get; set; }

        public string AlternateButtonText { get; set; }

        public string SecondAlternateButtonText { get; set; }

        public ConfirmationDialogIcon Icon { get; set; }

        public string CheckBoxText { get; set; }

        public bool IsChecked { get; set; }

        public Action AlternateAction { get; set; }

        public Action SecondAlternateAction { get; set; }

        public Action YesAction { get; set; }

        public Action NoAction { get; set; }

        #endregion

        public void Alternate()
        {
            if (AlternateAction != null)
            {
                AlternateAction();
            }
        }

        public void SecondAlternate()
        {
            if (SecondAlternateAction != null)
            {
                SecondAlternateAction();
            }
        }

        /// <summary>
        /// Yes and No do not check IsChecked; any use of the checkbox is up to the supplied
        /// actions.
        /// </summary>
        public void Yes()
        {
            if (YesAction != null)
            {
                YesAction();
            }
        }

        public void No()
        {
            if (NoAction != null)
            {
                NoAction();
            }
        }
    }
}
