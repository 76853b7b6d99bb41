/*
 * Code-behind for the base station edit view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.BaseStations
{
	public partial class BaseStationEditView : UserControl
	{
		public BaseStationEditView()
		{
			InitializeComponent();
		}
	}
}
