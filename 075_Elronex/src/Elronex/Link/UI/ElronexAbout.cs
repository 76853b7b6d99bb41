/*
 * Builds the About dialog: a centred label with the application name, version, the base form's
 * CompanyURL and a description, above one OK button that closes it, also reachable with Enter.
 */
using System.Drawing;
using System.Windows.Forms;
using Elronex.Internationalization;

namespace Elronex.Link.UI
{
    /// <summary>
    /// Help > About: program name, version and description.
    /// </summary>
    public sealed class ElronexAbout : ElronexUI
    {
        public ElronexAbout(IWin32Window owner)
        {
            Owner = owner as Form;
            Font = owner == null ? Font : ((Form)owner).Font;
            Text = ResourceStrings.GetString("resAbout");
            Sizable = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 220);

            // The label is added before the bottom-docked button because WinForms docks the
            // later-added control first, so the button takes the bottom strip and the label fills
            // the rest.
            var text = new Label
            {
                Text = string.Format("{0}\n{1} {2}\n{3}\n\n{4}", ResourceStrings.GetString("resAppName"),
                    ResourceStrings.GetString("resVersion"), ApplicationVersion, CompanyURL,
                    ResourceStrings.GetString("resAboutDescription")),
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter
            };
            var ok = new Button { Text = ResourceStrings.GetString("resOk"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom, Height = 32 };
            Controls.Add(text);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
