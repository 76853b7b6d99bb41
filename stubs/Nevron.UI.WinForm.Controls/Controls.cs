// Stand-in for Nevron.UI.WinForm.Controls (Nevron's themed WinForms controls, not served):
// plain WinForms controls with the members Link sets; themes and palettes are kept, not drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nevron.GraphicsCore;

namespace Nevron.GraphicsCore
{
    [Flags]
    public enum FontStyleEx
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strikeout = 8
    }

    public struct NSize
    {
        public NSize(int width, int height) : this()
        {
            Width = width;
            Height = height;
        }

        public int Width { get; set; }
        public int Height { get; set; }
    }
}

namespace Nevron.UI
{
    public enum SystemImage
    {
        Information,
        Question,
        Exclamation,
        Error
    }
}

namespace Nevron.UI.WinForm
{
    using Nevron.UI.WinForm.Controls;

    public static class NUIManager
    {
        public static NFrameAppearance GetPredefinedFrame(PredefinedFrame frame)
        {
            return new NFrameAppearance(frame);
        }
    }
}

namespace Nevron.UI.WinForm.Controls
{
    using Nevron.UI;
    using Nevron.UI.WinForm;

    public enum PredefinedFrame
    {
        VistaPlus
    }

    public class NFrameAppearance
    {
        public NFrameAppearance(PredefinedFrame frame)
        {
            Frame = frame;
        }

        public PredefinedFrame Frame { get; private set; }
    }

    public enum ColorScheme
    {
        Gnome
    }

    public class NPalette
    {
        public ColorScheme Scheme { get; set; }

        public void Copy(NPalette other)
        {
            if (other != null) Scheme = other.Scheme;
        }
    }

    public class NThemeFontInfo
    {
        public NThemeFontInfo(string name, float size, FontStyleEx style)
        {
            Name = name;
            Size = size;
            Style = style;
        }

        public string Name { get; private set; }
        public float Size { get; private set; }
        public FontStyleEx Style { get; private set; }

        public Font ToFont()
        {
            return new Font(Name, Size, (FontStyle)Style);
        }
    }

    public static class NSystemImages
    {
        public static Image Information { get { return GetImage(SystemImage.Information); } }
        public static Image Question { get { return GetImage(SystemImage.Question); } }
        public static Image Exclamation { get { return GetImage(SystemImage.Exclamation); } }

        public static Image GetImage(SystemImage image)
        {
            switch (image)
            {
                case SystemImage.Question: return SystemIcons.Question.ToBitmap();
                case SystemImage.Exclamation: return SystemIcons.Exclamation.ToBitmap();
                case SystemImage.Error: return SystemIcons.Error.ToBitmap();
                default: return SystemIcons.Information.ToBitmap();
            }
        }
    }

    /// <summary>Form with Nevron's frame members; the frame itself is the system one.</summary>
    public class NForm : Form
    {
        private bool sizable = true;

        public NForm()
        {
            Palette = new NPalette();
        }

        public NPalette Palette { get; private set; }
        public NFrameAppearance FrameAppearance { get; set; }
        public bool ShowCaptionImage { get; set; }

        public bool Sizable
        {
            get { return sizable; }
            set
            {
                sizable = value;
                FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;
            }
        }

        public bool SystemMenu
        {
            get { return ControlBox; }
            set { ControlBox = value; }
        }

        public bool CloseButton { get; set; }
    }

    public class NButtonProperties
    {
        public int BorderOffset { get; set; }
    }

    public class NButton : Button
    {
        public NButton()
        {
            Palette = new NPalette();
            ButtonProperties = new NButtonProperties();
        }

        public NPalette Palette { get; private set; }
        public NButtonProperties ButtonProperties { get; private set; }
    }

    public class NCheckBox : CheckBox
    {
        public NCheckBox()
        {
            Palette = new NPalette();
            ButtonProperties = new NButtonProperties();
        }

        public NPalette Palette { get; private set; }
        public NButtonProperties ButtonProperties { get; private set; }
    }

    public class NRichTextBox : RichTextBox
    {
    }

    public class NTabPage : TabPage
    {
    }

    public class NTabPageCollection : TabControl.TabPageCollection
    {
        public NTabPageCollection(NTabControl owner) : base(owner)
        {
        }
    }

    /// <summary>TabControl whose Padding is a Padding (the WinForms one is a Point).</summary>
    public class NTabControl : TabControl
    {
        public NTabControl()
        {
            Palette = new NPalette();
        }

        public NPalette Palette { get; private set; }
        public bool AllowTabReorder { get; set; }
        public bool HasArrows { get; set; }
        public bool HasClose { get; set; }
        public bool Selectable { get; set; }
        public new Padding Padding { get; set; }

        public new NTabPageCollection TabPages
        {
            get { return new NTabPageCollection(this); }
        }
    }

    public class NImageInfo
    {
        public Image Image { get; set; }
        public bool Shadow { get; set; }
    }

    public class NCommandProperties
    {
        public NCommandProperties()
        {
            ImageInfo = new NImageInfo();
        }

        public NImageInfo ImageInfo { get; private set; }
        public string TooltipText { get; set; }
        public bool FadeImage { get; set; }
        public string Text { get; set; }
    }

    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(NCommand command)
        {
            Command = command;
        }

        public NCommand Command { get; private set; }
    }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    /// <summary>One toolbar button.</summary>
    public class NCommand
    {
        public NCommand()
        {
            Properties = new NCommandProperties();
        }

        public NCommandProperties Properties { get; private set; }
        public event CommandEventHandler Click;

        public void PerformClick()
        {
            if (Click != null) Click(this, new CommandEventArgs(this));
        }
    }

    public class NCommandCollection : List<NCommand>
    {
    }

    /// <summary>Toolbar: a ToolStrip with one button per command.</summary>
    public class NToolbar : ToolStrip
    {
        private readonly NCommandCollection commands = new NCommandCollection();

        public NCommandCollection Commands
        {
            get { return commands; }
        }

        public int CaptionHeight { get; set; }
        public Size ImageSize { get; set; }
        public Size CommandSize { get; set; }

        /// <summary>
        /// Buttons are built from Commands only when the control is created, so a command added
        /// afterwards gets no button, unlike Nevron's toolbar, which shows commands added to it
        /// later.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Items.Clear();
            foreach (var command in commands)
            {
                var c = command;
                // The caption is the tooltip text, so a command with a blank image stays findable.
                var button = new ToolStripButton(c.Properties.Text ?? c.Properties.TooltipText, c.Properties.ImageInfo.Image, (s, e) => c.PerformClick())
                {
                    ToolTipText = c.Properties.TooltipText,
                    DisplayStyle = ToolStripItemDisplayStyle.ImageAndText
                };
                Items.Add(button);
            }
        }
    }
}
