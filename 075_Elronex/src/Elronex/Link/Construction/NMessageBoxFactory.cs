/*
 * Builds localized Nevron task dialogs with several button sets, ready for a caller to show. Each
 * method gets its title and button captions through ResourceStrings, queries
 * FrameAppearanceSetting for the predefined frame and turns it into an NFrameAppearance via
 * NUIManager. It then passes these, with a font, to the matching dialog class (OkBox, OkCancelBox,
 * YesNoCancelBox or YesNoBox) and returns the new object as NTaskDialog without showing it.
 * Overloads taking an IWin32Window read the font from the owner, which must be a Form. The Font
 * overloads let callers without a form supply the font themselves.
 */
using System.Drawing;
using System.Windows.Forms;
using Elronex.Internationalization;
using Elronex.Link.Configuration;
using Elronex.Link.Controls;
using Nevron.UI.WinForm;
using Nevron.UI.WinForm.Controls;

namespace Elronex.Link.Construction
{
    /// <summary>
    /// Holds no state, and each call builds a new dialog object, so showing the result is left to
    /// the caller.
    /// </summary>
    public static class NMessageBoxFactory
    {
        #region Ok Box

        /// <summary>
        /// Create an OK box with standard messages.
        /// </summary>
        /// <param name="owner">The parent form or window.</param>
        /// <param name="content">The message maintext.</param>
        /// <returns>The OK box.</returns>
        public static NTaskDialog GetOkBox(IWin32Window owner, string content)
        {
            // The title here always comes from the "resMessage" resource, whereas the other box
            // types take a caller-supplied title.
            string messageTitle = ResourceStrings.GetString("resMessage");
            string okButtonText = ResourceStrings.GetString("resOk");

            // The OK box icon is fixed to Information and cannot be chosen by the caller.
            Image messageBoxIcon = NSystemImages.Information;
            PredefinedFrame myPredefinedFrame = FrameAppearanceSetting.GetFrameAppearanceSetting();
            NFrameAppearance nFrameAppearance = NUIManager.GetPredefinedFrame(myPredefinedFrame);
            // The cast throws InvalidCastException if owner is an IWin32Window that is not a Form.
            // A null owner passes the cast and then throws NullReferenceException on .Font.
            Font font = ((Form)owner).Font;

            OkBox okBox = new OkBox(content, messageTitle, messageBoxIcon, nFrameAppearance, font, okButtonText);

            return okBox;
        }

        /// <summary>
        /// Same as the owner overload, but the font is passed in directly, so no Form is required.
        /// </summary>
        public static NTaskDialog GetOkBox(Font font, string content)
        {
            string messageTitle = ResourceStrings.GetString("resMessage");
            string okButtonText = ResourceStrings.GetString("resOk");

            Image messageBoxIcon = NSystemImages.Information;
            PredefinedFrame myPredefinedFrame = FrameAppearanceSetting.GetFrameAppearanceSetting();
            NFrameAppearance nFrameAppearance = NUIManager.GetPredefinedFrame(myPredefinedFrame);

            OkBox okBox = new OkBox(content, messageTitle, messageBoxIcon, nFrameAppearance, font, okButtonText);

            return okBox;
        }

        #endregion

        #region Ok/Cancel Box

        /// <summary>
        /// Create an OK/Cancel box.
        /// </summary>
        /// <param name="owner">The parent form.</param>
        /// <param name="content">The message text.</param>
        /// <param name="title">The message box title.</param>
        /// <returns>The OK/Cancel Box.</returns>
        public static NTaskDialog GetOkCancelBox(IWin32Window owner, string content, string title)
        {
            // The caller's title is used unchanged, with no fallback to a resource string.
            string messageTitle = title;
            string okButtonText = ResourceStrings.GetString("resOk");
            string cancelButtonText = ResourceStrings.GetString("resCancel");

            PredefinedFrame myPredefinedFrame = FrameAppearanceSetting.GetFrameAppearanceSetting();
            NFrameAppearance nFrameAppearance = NUIManager.GetPredefinedFrame(myPredefinedFrame);
            Font font = ((Form)owner).Font;

            // No icon argument is passed here, unlike the other box types built by this class.
            OkCancelBox okCancelBox = new OkCancelBox(content, messageTitle, nFrameAppearance, font, okButtonText, cancelButtonText);

            return okCancelBox;
        }

        #endregion

        #region YesNoCancelBox

        /// <summary>
        /// Create a YesNoCancelBox.
        /// </summary>
        /// <param name="owner">The form that the message will be centered on.</param>
        /// <param name="content">The message text.</param>
        /// <param name="title">The title of the message box.</param>
        /// <returns>YesNoCancelBox</returns>
        public static NTaskDialog GetYesNoCancelBox(IWin32Window owner, string content, string title)
        {
            string messageTitle = title;
            string yesButtonText = ResourceStrings.GetString("resYes");
            string noButtonText = ResourceStrings.GetString("resNo");
            string cancelButtonText = ResourceStrings.GetString("resCancel");

            // Even this three-way question uses the Information icon.
            Image messageBoxIcon = NSystemImages.Information;
            PredefinedFrame myPredefinedFrame = FrameAppearanceSetting.GetFrameAppearanceSetting();
            NFrameAppearance nFrameAppearance = NUIManager.GetPredefinedFrame(myPredefinedFrame);
            Font font = ((Form)owner).Font;

            YesNoCancelBox yesNoCancelBox = new YesNoCancelBox(content, messageTitle, messageBoxIcon, nFrameAppearance, font, yesButtonText, noButtonText, cancelButtonText);

            return yesNoCancelBox;
        }

        /// <summary>
        /// Font-based twin of the owner overload above, for callers that have no Form at hand.
        /// </summary>
        public static NTaskDialog GetYesNoCancelBox(Font font, string content, string title)
        {
            string messageTitle = title;
            string yesButtonText = ResourceStrings.GetString("resYes");
            string noButtonText = ResourceStrings.GetString("resNo");
            string cancelButtonText = ResourceStrings.GetString("resCancel");

            Image messageBoxIcon = NSystemImages.Information;
            PredefinedFrame myPredefinedFrame = FrameAppearanceSetting.GetFrameAppearanceSetting();
            NFrameAppearance nFrameAppearance = NUIManager.GetPredefinedFrame(myPredefinedFrame);

            YesNoCancelBox yesNoCancelBox = new YesNoCancelBox(content, messageTitle, messageBoxIcon, nFrameAppearance, font, yesButtonText, noButtonText, cancelButtonText);

            return yesNoCancelBox;
        }

        #endregion

        #region Yes/No Box

        /// <summary>
        /// Only this builder lets the caller pick the icon, and it has no Font overload.
        /// </summary>
        public static NTaskDialog GetYesNoBox(IWin32Window owner, string content, string title, Image icon)
        {
            string messageTitle = title;
            string yesButtonText = ResourceStrings.GetString("resYes");
            string noButtonText = ResourceStrings.GetString("resNo");

            PredefinedFrame myPredefinedFrame = FrameAppearanceSetting.GetFrameAppearanceSetting();
            NFrameAppearance nFrameAppearance = NUIManager.GetPredefinedFrame(myPredefinedFrame);
            Font font = ((Form)owner).Font;

            YesNoBox yesNoBox = new YesNoBox(content, messageTitle, icon, nFrameAppearance, font, yesButtonText, noButtonText);

            return yesNoBox;
        }

        #endregion
    }
}
