using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Settings.AlphaControl
{
	/// <summary>
	/// Interaction logic for AlphaControlCommonView.xaml
	/// </summary>
	public partial class AlphaControlCommonView : UserControl
	{
		/// <summary>
		/// The XAML names bind to view model members by Caliburn.Micro convention.
		/// </summary>
		public AlphaControlCommonView()
		{
			InitializeComponent();
		}

	}
}
