/*
 * Wraps the Nevron message box factory so each notice is built from a localized resource string.
 * Methods named Show...Dialog or Get... only build an NTaskDialog and return it unshown, so the
 * caller must call Show, usually with an owner. Methods ending in WithResult display the dialog at
 * once and cast its return value to a WinForms DialogResult, so callers compare against
 * DialogResult.Yes and the like. Where a prompt concerns one item, such as a session name or file
 * path, that text is appended to the localized message.
 */
#region Imports

using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Nevron.UI.WinForm;
using Nevron.UI.WinForm.Controls;
using Elronex.Internationalization;
using Elronex.Link.Construction;
using Elronex.Stellar.Data;

#endregion

namespace Elronex.Link.Util
{
    internal static class DialogHelper
    {
        #region Static methods

        /// <summary>
        /// Despite the Show prefix, this and the following OK-box methods only build the dialog. A
        /// caller such as the file browser's delete handler then calls Show(this) on the result.
        /// </summary>
        public static NTaskDialog ShowFileDoesNotExistDialog(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resFileDoesNotExist");
            // Every OK box here passes only the owner and message, so the factory's defaults
            // decide the title and icon.
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        public static NTaskDialog ShowOptionUnavailableWithDeviceDialog(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resOptionUnavailableWithDevice");
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        public static NTaskDialog ShowUnavailableDialog(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resUnavailable");
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        public static NTaskDialog ShowDownloadFailureDialog(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resDownloadFailure");
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        public static NTaskDialog ShowInvalidFileDialog(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resInvalidFile");
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        public static NTaskDialog ShowRestartNotification(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resRestartNotification");
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        public static NTaskDialog ShowOptionUnavailableDialog(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resOptionUnavailable");
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        public static NTaskDialog ShowFailureNoticeDialog(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resFailureNotice");
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        public static NTaskDialog ShowConnectionRequiredDialog(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resConnectionRequired");
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        public static NTaskDialog ShowSetUserPasswordNotificationDialog(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resSetUserPassNotifier");
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        public static NTaskDialog ShowSerialSetDialog(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resSerialSetNotifier");
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        public static NTaskDialog ShowUpdateSuccessDialog(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resUpdateSuccess");
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        public static NTaskDialog ShowFailureToConnectDialog(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resFailToConnect");
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        public static NTaskDialog ShowUpdateFailureDialog(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resUpdateFailure");
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        /// <summary>
        /// Unlike the other OK boxes, the text is used as given with no resource lookup. Callers
        /// must therefore pass text already in the user's language.
        /// </summary>
        public static NTaskDialog ShowErrorDetail(IWin32Window owner, string detail)
        {
            string message = detail;
            NTaskDialog box = NMessageBoxFactory.GetOkBox(owner, message);
            return box;
        }

        /// <summary>
        /// Shares its resource text with ShowRestartNotification but shows an OK/Cancel box
        /// immediately and returns the choice, so the caller can tell OK from Cancel.
        /// </summary>
        public static DialogResult ShowRestartNotificationWithResult(IWin32Window owner)
        {
            string message = ResourceStrings.GetString("resRestartNotification");
            // The title here is a fixed string, not the localized application name that the save
            // prompts use.
            var box = NMessageBoxFactory.GetOkCancelBox(owner, message, "ELRONEX");
            return (DialogResult)box.Show();
        }

        /// <summary>
        /// Shows a Yes/No/Cancel prompt at once, titled with the localized delete string, and
        /// returns the button chosen.
        /// </summary>
        public static DialogResult ShowDeletePromptWithResult(IWin32Window owner, string details)
        {
            string mainText = ResourceStrings.GetString("resDeletePrompt");
            string title = ResourceStrings.GetString("resDelete");
            // The line break sits between two spaces. For details "C:\logs\a.dat" the message is
            // the prompt text, a space, a new line, then a space before the path.
            string message = string.Format("{0} {1} {2}", mainText, Environment.NewLine, details);
            NTaskDialog box = NMessageBoxFactory.GetYesNoCancelBox(owner, message, title);
            
            return (DialogResult)box.Show();
        }

        /// <summary>
        /// Same prompt as the owner overload, but the box is built from a font instead of an owner
        /// window, which lets FileBrowserWidget pass its own Font. The two message formats are
        /// written out separately and should be changed together.
        /// </summary>
        public static DialogResult ShowDeletePromptWithResult(Font font, string details)
        {
            string mainText = ResourceStrings.GetString("resDeletePrompt");
            string title = ResourceStrings.GetString("resDelete");
            string message = string.Format("{0} {1} {2}", mainText, Environment.NewLine, details);
            var box = NMessageBoxFactory.GetYesNoCancelBox(font, message, title);
            
            return (DialogResult)box.Show();
        }

        /// <summary>
        /// Asks for confirmation before the data log is cleared, with a warning title and
        /// exclamation icon. Only Yes and No are offered, so callers never see a Cancel result.
        /// </summary>
        public static DialogResult ShowDatalogClearDialogWithResult(IWin32Window owner)
        {
            string title = ResourceStrings.GetString("resWarning");
            string message = ResourceStrings.GetString("resLogClearNotice");
            Image icon = NSystemImages.Exclamation;
            NTaskDialog box = NMessageBoxFactory.GetYesNoBox(owner, message, title, icon);

            return (DialogResult)box.Show();
        }

        /// <summary>
        /// Shows the save question for a session at once. For session name "Run1" the text is the
        /// localized save prompt, a space, then "Run1", under the application name as title.
        /// </summary>
        public static DialogResult ShowSaveFileDialogWithResult(string sessionName, IWin32Window owner)
        {
            string message = string.Format("{0} {1}", ResourceStrings.GetString("resSaveFile"), sessionName);
            string header = ResourceStrings.GetString("resAppName");
            var box = NMessageBoxFactory.GetYesNoBox(owner, message, header, NSystemImages.Question);
            return (DialogResult)box.Show();
        }

        /// <summary>
        /// Same text, title and icon as ShowSaveFileDialogWithResult, but returns the unshown
        /// dialog so the caller decides when and with which owner it appears.
        /// </summary>
        public static NTaskDialog GetYesNoSaveFileDialog(string sessionName, IWin32Window owner)
        {
            string message = string.Format("{0} {1}", ResourceStrings.GetString("resSaveFile"), sessionName);
            string header = ResourceStrings.GetString("resAppName");
            NTaskDialog box = NMessageBoxFactory.GetYesNoBox(owner, message, header, NSystemImages.Question);
            return box;
        }

        /// <summary>
        /// Compared with GetYesNoSaveFileDialog this adds a Cancel button and drops the question
        /// icon. The caller shows it and must handle a Cancel result.
        /// </summary>
        public static NTaskDialog GetYesNoCancelSaveFileDialog(string sessionName, IWin32Window owner)
        {
            string message = string.Format("{0} {1}", ResourceStrings.GetString("resSaveFile"), sessionName);
            string header = ResourceStrings.GetString("resAppName");
            NTaskDialog box = NMessageBoxFactory.GetYesNoCancelBox(owner, message, header);
            return box;
        }
        #endregion
    }
}
