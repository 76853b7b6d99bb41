using System.Windows.Controls;
using Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl;


namespace Elronex.AlphaControl.Presentation.Views.Settings.AlphaControl
{
	/// <summary>
	/// Interaction logic for AlphaControlGasDefaultsView.xaml
	/// </summary>
	public partial class AlphaControlGasDefaultsView : UserControl, IGasDefaultsView
	{
		/// <summary>
		/// The view exposes its scroll viewer through IGasDefaultsView so the view model can scroll
		/// the edit panel.
		/// </summary>
		public AlphaControlGasDefaultsView()
		{
			InitializeComponent();
			// Assigned after InitializeComponent, because the named element is null before the
			// XAML is loaded.
			ContentScrollViewer = GasDefaultsScrollViewer;
		}

		public ScrollViewer ContentScrollViewer { get; private set; }

		/// <summary>
		/// When selection of record changes - scroll it into view
		/// </summary>
		private void RecordList_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var listBox = (ListBox) sender;
			listBox.ScrollIntoView(listBox.SelectedItem);
		}
	}
}
