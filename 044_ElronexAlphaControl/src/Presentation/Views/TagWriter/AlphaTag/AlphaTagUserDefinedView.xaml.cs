/*
 * Code-behind for the user-defined AlphaTag view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaTag
{
	public partial class AlphaTagUserDefinedView : UserControl
	{
		public AlphaTagUserDefinedView()
		{
			InitializeComponent();
		}
	}
}
