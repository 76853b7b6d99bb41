/*
 * Shows a themed one-button message dialog built on the Nevron task dialog. The constructor copies
 * the caller's font, frame, title, text and icon onto the content element and adds a single push
 * button. Show runs the dialog and casts the clicked button's id to a WinForms DialogResult.
 */
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace Elronex.Link.Controls
{
    public sealed class OkBox : NTaskDialog
    {
        public OkBox(string content, string title, Image iconImage, NFrameAppearance frameStyle, Font font, string okButtonText)
        {
            Content.Style.FontInfo = new NThemeFontInfo(font.Name, font.SizeInPoints, (FontStyleEx)font.Style);
            FrameAppearance = frameStyle;
            Title = title;
            Content.Text = content;
            Content.Image = iconImage;

            // Id 1 equals DialogResult.OK, so Show returns OK when this button is clicked.
            var OKButton = new NPushButtonElement
            {
                Style = Content.Style,
                 Text = okButtonText,
                Id = 1
            };

            UserButtons = new[] { OKButton };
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
