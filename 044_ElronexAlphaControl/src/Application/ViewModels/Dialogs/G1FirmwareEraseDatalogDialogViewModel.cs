/*
 * Offers three choices before a firmware erase: download the datalog, proceed, or cancel. Each
 * method runs the matching callback that the owner assigns, and does nothing when that callback is
 * unset.
 */
using System;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
	[Export(typeof(G1FirmwareEraseDatalogDialogViewModel))]
	public sealed class G1FirmwareEraseDatalogDialogViewModel : ViewModelBase, IModelDialogViewModel
	{
		public Action DownloadDatalogAction { get; set; }

		public Action ProceedAction { get; set; }

		public Action CancelAction { get; set; }


		public void DownloadDatalog()
		{
			if (DownloadDatalogAction != null)
			{
				DownloadDatalogAction();
			}
		}

		public void Proceed()
		{
			if (ProceedAction != null)
			{
				ProceedAction();
			}
		}

		public void Cancel()
		{
			if (CancelAction != null)
			{
				CancelAction();
			}
		}

		public G1FirmwareEraseDatalogDialogViewModel()
		{
		}
	}
}
