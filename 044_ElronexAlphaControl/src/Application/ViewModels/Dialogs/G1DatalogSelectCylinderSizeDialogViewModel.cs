/*
 * Lets the user pick a cylinder size from the NFPA list, which is loaded from the database when
 * the view model is built. Ok passes the chosen size and the do-not-show-again flag to the owner's
 * OkAction, and Cancel forwards to CancelAction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.AlphaService.Database;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
	[Export(typeof(G1DatalogSelectCylinderSizeDialogViewModel))]
	public sealed class G1DatalogSelectCylinderSizeDialogViewModel : ViewModelBase, IModelDialogViewModel
	{
		public Action<BottleSize, bool> OkAction { get; set; }

		public Action CancelAction { get; set; }

		public G1DatalogSelectCylinderSizeDialogViewModel(IServiceLocator serviceLocator)
		{
			_serviceLocator = serviceLocator;
			LoadCylinderSizes();
		}

		public IEnumerable<BottleSize> BottleSizes { get; set; }

		private BottleSize _selectedItem;
		private readonly IServiceLocator _serviceLocator;

		public BottleSize SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				_selectedItem = value;
				// Only CanOk is notified. The Ok button turns on once an item is chosen and turns
				// off again if the selection is set back to null.
				NotifyOfPropertyChange(() => CanOk);
			}
		}

		public bool DoNotShowAgain { get; set; }

		public void Ok()
		{
			OkAction?.Invoke(SelectedItem, DoNotShowAgain);
		}

		public bool CanOk => _selectedItem != null;

		public void Cancel()
		{
			CancelAction?.Invoke();
		}

		private void LoadCylinderSizes()
		{
			// The repository is disposed at the end of the using block. ToList reads the results
			// first, so BottleSizes stays usable afterwards.
			using (var repository = _serviceLocator.Resolve<IDatabaseRepositoryFactory>().CreateBottleSizeRepository(true, true, true))
			{
				BottleSizes = repository.Select(BottleStandard.NFPA).ToList();
			}
		}
	}
}
