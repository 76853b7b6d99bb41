/*
 * Code-behind for the error dialog view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{

	public partial class ErrorDialogView : UserControl
	{

		public ErrorDialogView()
		{
			InitializeComponent();
		}
	}
}
