/*
 * Code-behind for the M1 firmware updater control; it only loads its XAML layout.
 */
#region Usings
using System.Windows;
using System.Windows.Controls;
#endregion Usings

namespace Elronex.AlphaControl.Presentation.Views.FirmwareUpdates.M1
{
	public partial class FirmwareUpdaterView: UserControl
	{
		public FirmwareUpdaterView()
		{
			InitializeComponent();
		}
	}
}
