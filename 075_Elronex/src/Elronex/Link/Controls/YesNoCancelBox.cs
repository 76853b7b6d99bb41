/*
 * Shows a themed three-button Yes/No/Cancel dialog built on the Nevron task dialog. The
 * constructor copies the caller's font into the content style and assigns that style to all three
 * buttons. It also sets the frame, title, text and icon, and centres the dialog on its parent.
 * Show returns the clicked button's id cast to a WinForms DialogResult.
 */
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm;
using Nevron.UI.WinForm.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace Elronex.Link.Controls
{
    public sealed class YesNoCancelBox : NTaskDialog
    {
        public YesNoCancelBox(string content, string title, Image iconImage, NFrameAppearance frameStyle, Font font, string yesButtonText, string noButtonText, string cancelButtonText)
        {
            Content.Style.FontInfo = new NThemeFontInfo(font.Name, font.SizeInPoints, (FontStyleEx)font.Style);
            FrameAppearance = frameStyle;
            Title = title;
            Content.Text = content;
            Content.Image = iconImage;

            // Ids 6, 7 and 2 equal DialogResult.Yes, No and Cancel, which the cast in Show depends
            // on.
            var yesButton = new NPushButtonElement
            {
                Style = Content.Style,
                Text = yesButtonText,
                Id = 6
            };
            var noButton = new NPushButtonElement
            {
                Style = Content.Style,
                Text = noButtonText,
                Id = 7
            };
            var cancelButton = new NPushButtonElement
            {
                Style = Content.Style,
                Text = cancelButtonText,
                Id = 2
            };

            UserButtons = new[] { yesButton, noButton, cancelButton };
            DisplayPosition = TaskDialogDisplayPosition.CenterParent;
            Content.ImageSize = new NSize(32, 32);

            Content.BringToFront();
        }
        public DialogResult Show()
        {
            int dialogResult = base.Show();
            return (DialogResult)dialogResult;
        }
    }
}
