/*
 * An empty dialog view model that only joins ViewModelBase and IModelDialogViewModel.
 */
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
	public class ExportReportDialogViewModel : ViewModelBase, IModelDialogViewModel
	{
		public ExportReportDialogViewModel()
		{
		}
	}
}
