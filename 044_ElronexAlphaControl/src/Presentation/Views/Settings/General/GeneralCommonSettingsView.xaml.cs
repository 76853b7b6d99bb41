using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Settings.General
{
	/// <summary>
	/// Interaction logic for GeneralCommonSettingsView.xaml
	/// </summary>
	public partial class GeneralCommonSettingsView : UserControl
	{
		/// <summary>
		/// The XAML names bind to view model members by Caliburn.Micro convention.
		/// </summary>
		public GeneralCommonSettingsView()
		{
			InitializeComponent();
		}
	}
}
