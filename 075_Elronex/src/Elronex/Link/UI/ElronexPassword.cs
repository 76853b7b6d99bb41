using System.Drawing;
using System.Windows.Forms;
using Elronex.Internationalization;
using Elronex.Link.Construction;

namespace Elronex.Link.UI
{
    /// <summary>
    /// Password > Enter password: asks for the access password and sets the program's security
    /// level from it (Security decides the level; an unknown password leaves the user level).
    /// </summary>
    public sealed class ElronexPassword : ElronexUI
    {
        private readonly TextBox password;

        private ElronexPassword(IWin32Window owner)
        {
            Font = owner == null ? Font : ((Form)owner).Font;
            Text = ResourceStrings.GetString("resPassword");
            Sizable = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 130);

            var prompt = new Label { Text = ResourceStrings.GetString("resPasswordPrompt"), Location = new Point(12, 12), Size = new Size(356, 36) };
            password = new TextBox { UseSystemPasswordChar = true, Location = new Point(12, 52), Width = 356 };
            var ok = new Button { Text = ResourceStrings.GetString("resOk"), DialogResult = DialogResult.OK, Location = new Point(196, 90), Width = 80 };
            var cancel = new Button { Text = ResourceStrings.GetString("resCancel"), DialogResult = DialogResult.Cancel, Location = new Point(288, 90), Width = 80 };
            Controls.AddRange(new Control[] { prompt, password, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Yes when the password gave a level above User; a wrong password shows the program's
        /// message and gives No.
        /// </summary>
        public static DialogResult GetPassword(IWin32Window owner)
        {
            using (var dialog = new ElronexPassword(owner))
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK) return DialogResult.Cancel;

                Security.Instance.SetSecurityLevel(dialog.password.Text);
                if (Security.Instance.CurrentLevel != Security.Instance.DefaultLevel) return DialogResult.Yes;

                NMessageBoxFactory.GetOkBox(owner, ResourceStrings.GetString("resInvalidPassword")).Show(owner);
                return DialogResult.No;
            }
        }
    }
}
