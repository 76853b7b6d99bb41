// Stand-in for Nevron's NTaskDialog (Nevron.UI.WinForm.Controls, not served): a modal form with
// title, content text and image, footer, progress bar, user buttons and a timer; Show returns the
// Id of the button that closed it.
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.GraphicsCore;

namespace Nevron.UI.WinForm.Controls
{
    public enum TaskDialogDisplayPosition
    {
        CenterScreen,
        CenterParent
    }

    public enum TaskDialogProgressType
    {
        None,
        Standard
    }

    public enum TaskDialogNotification
    {
        ButtonClick,
        TimerTick
    }

    public class NElementStyle
    {
        public NThemeFontInfo FontInfo { get; set; }
    }

    public class NPushButtonElement
    {
        private bool enabled = true;

        public NPushButtonElement()
        {
            Style = new NElementStyle();
        }

        public int Id { get; set; }
        public string Text { get; set; }
        public NElementStyle Style { get; set; }
        internal Button Button { get; set; }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                if (Button != null) Button.Enabled = value;
            }
        }
    }

    public class NTaskDialogContent
    {
        internal readonly Label Label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(8) };
        internal readonly PictureBox Picture = new PictureBox { Dock = DockStyle.Left, SizeMode = PictureBoxSizeMode.Zoom, Width = 48 };

        public NTaskDialogContent()
        {
            Style = new NElementStyle();
        }

        public NElementStyle Style { get; set; }

        public string Text
        {
            get { return Label.Text; }
            set { Label.Text = value; }
        }

        public Image Image
        {
            get { return Picture.Image; }
            set { Picture.Image = value; }
        }

        public NSize ImageSize
        {
            get { return new NSize(Picture.Width, Picture.Height); }
            // Only the width is applied here and the given Height is dropped, while Nevron sizes
            // the image by both.
            set { Picture.Width = value.Width; }
        }

        public void BringToFront()
        {
            Label.BringToFront();
        }

        public void Refresh()
        {
            Label.Refresh();
        }
    }

    public class NTaskDialogFooter
    {
        public string Text { get; set; }
    }

    public class NTaskDialogProgressBar
    {
        internal readonly ProgressBar Bar = new ProgressBar { Dock = DockStyle.Bottom, Minimum = 0, Maximum = 100, Height = 20 };

        public int Value
        {
            get { return Bar.Value; }
            set { Bar.Value = Math.Max(Bar.Minimum, Math.Min(Bar.Maximum, value)); }
        }

        public void Refresh()
        {
            Bar.Refresh();
        }
    }

    public class NTaskDialogEventArgs : EventArgs
    {
        public NTaskDialogEventArgs(TaskDialogNotification notification, Form form)
        {
            Notification = notification;
            Form = form;
        }

        public TaskDialogNotification Notification { get; private set; }
        public bool Cancel { get; set; }
        public Form Form { get; private set; }
    }

    public delegate void NTaskDialogCallBack(object sender, NTaskDialogEventArgs e);

    public class NTaskDialog : IDisposable
    {
        private Form form;

        public NTaskDialog()
        {
            Content = new NTaskDialogContent();
            Footer = new NTaskDialogFooter();
            ProgressBar = new NTaskDialogProgressBar();
            UserButtons = new NPushButtonElement[0];
            TimerInterval = 100;
            PreferredWidth = 400;
        }

        public string Title { get; set; }
        public NTaskDialogContent Content { get; private set; }
        public NTaskDialogFooter Footer { get; private set; }
        public NTaskDialogProgressBar ProgressBar { get; private set; }
        public NPushButtonElement[] UserButtons { get; set; }
        /// <summary>
        /// DefaultButtonId is never read in this stub, so no button is made the default, unlike
        /// Nevron's dialog, which gives that button the default.
        /// </summary>
        public int DefaultButtonId { get; set; }
        public TaskDialogDisplayPosition DisplayPosition { get; set; }
        public NFrameAppearance FrameAppearance { get; set; }
        public TaskDialogProgressType ProgressType { get; set; }
        public bool EnableTimer { get; set; }
        public int TimerInterval { get; set; }
        public bool Cancelable { get; set; }
        public int PreferredWidth { get; set; }
        public event NTaskDialogCallBack Notify;

        public int Show()
        {
            return Show(null);
        }

        public int Show(IWin32Window owner)
        {
            var result = 0;
            using (form = new Form())
            {
                form.Text = Title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ControlBox = Cancelable;
                form.ShowInTaskbar = false;
                form.StartPosition = DisplayPosition == TaskDialogDisplayPosition.CenterParent && owner != null
                    ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                // The client height is fixed at 170 here, while Nevron's task dialog sizes itself
                // to its content.
                form.ClientSize = new Size(PreferredWidth, 170);
                if (Content.Style != null && Content.Style.FontInfo != null) form.Font = Content.Style.FontInfo.ToFont();

                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(4) };
                for (var i = UserButtons.Length - 1; i >= 0; i--)
                {
                    var element = UserButtons[i];
                    var button = new Button { Text = element.Text, Width = 100, Height = 28, Enabled = element.Enabled };
                    element.Button = button;
                    button.Click += (s, e) =>
                    {
                        var args = new NTaskDialogEventArgs(TaskDialogNotification.ButtonClick, form);
                        if (Notify != null) Notify(element, args);
                        if (!args.Cancel && !form.IsDisposed)
                        {
                            result = element.Id;
                            form.Close();
                        }
                    };
                    buttons.Controls.Add(button);
                }
                form.Controls.Add(Content.Label);
                form.Controls.Add(Content.Picture);
                if (ProgressType != TaskDialogProgressType.None) form.Controls.Add(ProgressBar.Bar);
                if (!string.IsNullOrEmpty(Footer.Text)) form.Controls.Add(new Label { Text = Footer.Text, Dock = DockStyle.Bottom, Height = 22 });
                form.Controls.Add(buttons);

                var timer = new Timer { Interval = Math.Max(1, TimerInterval) };
                if (EnableTimer)
                {
                    timer.Tick += (s, e) =>
                    {
                        if (form.IsDisposed || !form.Visible) return;
                        if (Notify != null) Notify(this, new NTaskDialogEventArgs(TaskDialogNotification.TimerTick, form));
                    };
                    form.Shown += (s, e) => timer.Start();
                    form.FormClosed += (s, e) => timer.Stop();
                }
                if (owner != null) form.ShowDialog(owner);
                else form.ShowDialog();
                timer.Dispose();
                foreach (var element in UserButtons) element.Button = null;
                // Controls that live in this object are detached so disposing the form spares them.
                form.Controls.Remove(Content.Label);
                form.Controls.Remove(Content.Picture);
                form.Controls.Remove(ProgressBar.Bar);
            }
            return result;
        }

        public void Dispose()
        {
            if (form != null) form.Dispose();
        }
    }
}
