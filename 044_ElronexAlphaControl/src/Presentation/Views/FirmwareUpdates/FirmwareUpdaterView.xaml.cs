/*
 * Code-behind for the firmware updater control that builds the reset-timeout radio buttons at
 * construction time from the view model's ResetTimeoutList, wiring each to the view model's
 * selection handler.
 */
#region Usings
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates;
#endregion Usings

namespace Elronex.AlphaControl.Presentation.Views.FirmwareUpdates
{
	public partial class FirmwareUpdaterView: UserControl
	{
		public FirmwareUpdaterView()
		{
			InitializeComponent();
			InitResetTimeoutGroup();
		}

		private void InitResetTimeoutGroup()
		{
			var list = FirmwareUpdaterViewModel.ResetTimeoutList;
			if (list != null)
			{
				var panel = ResetTimeoutGroup;
				var resourceManager = new ResourceManager("Elronex.AlphaControl.Properties.Resources", typeof(Resources).Assembly);
				// Each tuple supplies a resource key for the label, a Tag value and the initial
				// checked state.
				foreach (var tp in list)
				{
					var radioButton = new RadioButton
					{
						GroupName = "ResetTimeoutSelect",
						Content = resourceManager.GetString(tp.Item1),
						Tag = tp.Item2,
						IsChecked = tp.Item3,
					};
					radioButton.Click += FirmwareUpdaterViewModel.ResetTimeoutSelectClickHandler;
					panel.Children.Add(radioButton);

					// Click does not fire when IsChecked is set in code, so the handler is called
					// directly with null event args to report a pre-checked option.
					if (radioButton.IsChecked.HasValue)
						if (radioButton.IsChecked.Value)
							FirmwareUpdaterViewModel.ResetTimeoutSelectClickHandler(radioButton, null);

				}
			}
		}
	}
}
