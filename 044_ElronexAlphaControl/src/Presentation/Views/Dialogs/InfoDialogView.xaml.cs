/*
 * Code-behind for the info dialog view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{

	public partial class InfoDialogView : UserControl
	{
		public InfoDialogView()
		{
			InitializeComponent();
		}
	}
}
