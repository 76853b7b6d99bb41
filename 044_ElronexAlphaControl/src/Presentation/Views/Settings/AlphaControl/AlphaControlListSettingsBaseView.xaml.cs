/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content through
 * InitializeComponent; it adds no logic.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Settings.AlphaControl
{
	/// <summary>
	/// Interaction logic for AlphaControlListSettingsBaseView.xaml
	/// </summary>
	public partial class AlphaControlListSettingsBaseView : UserControl
	{
		public AlphaControlListSettingsBaseView()
		{
			InitializeComponent();
		}

	}
}
