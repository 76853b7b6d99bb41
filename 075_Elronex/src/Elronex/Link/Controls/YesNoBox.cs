/*
 * Shows a themed two-button Yes/No dialog on the Nevron task dialog, taking font, frame, title,
 * text and icon from the caller. Show runs it and returns the clicked button's id as a WinForms
 * DialogResult.
 */
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace Elronex.Link.Controls
{
    public sealed class YesNoBox : NTaskDialog
    {
        public YesNoBox(string content, string title, Image iconImage, NFrameAppearance frameStyle, Font font, string yesButtonText, string noButtonText)
        {
            Content.Style.FontInfo = new NThemeFontInfo(font.Name, font.SizeInPoints, (FontStyleEx)font.Style);
            FrameAppearance = frameStyle;
            Title = title;
            Content.Text = content;
            Content.Image = iconImage;

            // Ids 6 and 7 are the DialogResult.Yes and DialogResult.No values, so the cast in Show
            // yields those results.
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

            UserButtons = new[] { yesButton, noButton };
            DisplayPosition = TaskDialogDisplayPosition.CenterParent;
            Content.ImageSize = new NSize(32, 32);
        }
        public DialogResult Show()
        {
            int dialogResult = base.Show();
            return (DialogResult)dialogResult;
        }
    }
}
