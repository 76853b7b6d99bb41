/*
 * Code-behind for the base station selection view, which only builds its markup-defined content.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.BaseStations
{

	public partial class BaseStationsSelectView : UserControl
	{
		public BaseStationsSelectView()
		{
			InitializeComponent();
		}
	}
}
