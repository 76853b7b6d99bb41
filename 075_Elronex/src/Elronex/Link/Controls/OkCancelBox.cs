/*
 * Shows a themed confirmation dialog on the Nevron task dialog, with two push buttons and the
 * system information icon. The constructor styles the content from the caller's font and frame and
 * creates the buttons. Show runs the dialog and casts the returned button id to a WinForms
 * DialogResult.
 */
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm;
using Nevron.UI.WinForm.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace Elronex.Link.Controls
{
    public sealed class OkCancelBox : NTaskDialog
    {
        public OkCancelBox(string content, string title, NFrameAppearance frameStyle, Font font, string okButtonText, string cancelButtonText)
        {
            Content.Style.FontInfo = new NThemeFontInfo(font.Name, font.SizeInPoints, (FontStyleEx)font.Style);
            FrameAppearance = frameStyle;
            Title = title;
            Content.Text = content;

            // Ids 1 and 2 match DialogResult.OK and DialogResult.Cancel, which is what lets Show
            // cast the result directly.
            var okButton = new NPushButtonElement
            {
                Style = Content.Style,
                Text = okButtonText,
                Id = 1
            };
            var cancelButton = new NPushButtonElement
            {
                Style = Content.Style,
                Text = cancelButtonText,
                Id = 2
            };

            UserButtons = new[] { okButton, cancelButton };
            DisplayPosition = TaskDialogDisplayPosition.CenterParent;
            Content.Image = NSystemImages.Information;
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
