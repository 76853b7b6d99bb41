/*
 * Code-behind for the M1 tag writer device control; its constructor only loads the XAML layout.
 */
#region Usings
using System.Windows;
using System.Windows.Controls;
#endregion Usings

namespace Elronex.AlphaControl.Presentation.Views.TagWriter
{
	public partial class M1TagWriterDeviceView: UserControl
	{
		public M1TagWriterDeviceView()
		{
			InitializeComponent();
		}
	}
}
