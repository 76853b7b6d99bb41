/*
 * Code-behind for the confirmation dialog view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{

	public partial class ConfirmationDialogView : UserControl
	{
		public ConfirmationDialogView()
		{
			InitializeComponent();
		}
	}
}
