using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter
{
    public partial class SlsTagWriterDeviceView : UserControl
    {
        /// <summary>
        /// Markup is an empty grid; all content comes through binding.
        /// </summary>
        public SlsTagWriterDeviceView() => this.InitializeComponent();
    }
}
