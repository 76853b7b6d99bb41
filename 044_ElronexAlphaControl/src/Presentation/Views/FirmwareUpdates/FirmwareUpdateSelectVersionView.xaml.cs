/*
 * Code-behind for the firmware version selection control; its constructor only loads the
 * XAML-defined layout.
 */
#region Usings
using System.Windows;
using System.Windows.Controls;
#endregion Usings

namespace Elronex.AlphaControl.Presentation.Views.FirmwareUpdates
{
	public partial class FirmwareUpdateSelectVersionView: UserControl
	{
		public FirmwareUpdateSelectVersionView()
		{
			InitializeComponent();
		}
	}
}
