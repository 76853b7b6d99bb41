/*
 * Code-behind for the cloud service registration view: pressing Enter where Code_PreviewKeyDown is
 * wired starts the view model's NavigateRegister coroutine, as the register action would.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.Cloud;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Presentation.Views.Cloud
{
	public partial class CloudServiceRegisterView : UserControl
	{
		public CloudServiceRegisterView()
		{
			InitializeComponent();
		}

		private ICloudServiceRegisterViewModel ViewModel => DataContext as ICloudServiceRegisterViewModel;

		private void Code_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Registration runs only while the view model reports CanNavigateRegister, so Enter
			// otherwise does nothing.
			if (e.Key.IsIn(Key.Enter, Key.Return) && ViewModel.CanNavigateRegister)
			{
				Coroutine.ExecuteAsync(ViewModel.NavigateRegister().GetEnumerator());
			}
		}
	}
}
