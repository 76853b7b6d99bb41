using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Settings;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Properties;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Licensing;

namespace Elronex.AlphaControl.Application.ViewModels.Settings
{
	/// <summary>
	/// ViewModel of view "SettingsMenu"
	/// </summary>
	[Export(typeof(SettingsMenuViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class SettingsMenuViewModel : ViewModelBase,
	                                     IHandle<DataModifiedMessage>,
	                                     IHandle<DataSavedOrDiscardedMessage>
	{
		#region PROPERTIES

		private readonly IAppPrincipal _principal;
		private readonly IEventAggregator _messenger;
		private readonly ISettingsSubViewItems _subViewItems;

		private SettingMenuPage _currentView;
		private SettingMenuPage _nextView;
		private object _viewModelSettings;

		#endregion

		#region GETTER & SETTER

		/// <summary>
		/// The view model which is responsible for the settings subview.
		/// </summary>
		public object ViewModelSettings
		{
			get => _viewModelSettings;
			set
			{
				// Disposing the outgoing sub view model here means every page switch, and setting
				// this to null, releases the previous page before the new one is shown.
				if (_viewModelSettings != null && _viewModelSettings is IDisposable)
					((IDisposable)_viewModelSettings).Dispose();

				_viewModelSettings = value;

				NotifyOfPropertyChange(() => ViewModelSettings);
				// The four selected indexes depend on _currentView, which callers always set
				// before this property, so the menu lists are refreshed here together with the
				// page.
				NotifyOfPropertyChange(() => UserManagementSelectedIndex);
				NotifyOfPropertyChange(() => AlphaControlSelectedIndex);
				NotifyOfPropertyChange(() => GeneralSelectedIndex);
				NotifyOfPropertyChange(() => SystemSelectedIndex);
			}
		}

		/// <summary>
		/// Returns if the principal may edit other users.
		/// </summary>
		public bool IsAdministrator => _principal.IsAdministrator;

		/// <summary>
		/// Requires both administrator rights and a license other than AlphaDynamicLicense; the
		/// license is resolved on every read, not cached.
		/// </summary>
		public bool CanChangeAlphaControl =>
			IsAdministrator && ServiceLocator.Instance.Resolve<IAlphaControlLicense>().LicenseType != LicenseTypes.AlphaDynamicLicense;

		#region Settings Menu Items

		/// <summary>
		/// Gets the selected item in the user management group.
		/// It is -1 if the current view does not belong to the group.
		/// </summary>
		public int UserManagementSelectedIndex => _subViewItems.Items
		                                                       .Where(i => i.Group.Equals(SettingMenuGroup.User))
		                                                       .ToList()
		                                                       .FindIndex(i => i.Page.Equals(_currentView));


		/// <summary>
		/// Gets the selected item in the alpha control group.
		/// It is -1 if the current view does not belong to the group.
		/// </summary>
		public int AlphaControlSelectedIndex => _subViewItems.Items
		                                                     .Where(i => i.Group.Equals(SettingMenuGroup.AlphaControl))
		                                                     .ToList()
		                                                     .FindIndex(i => i.Page.Equals(_currentView));

		/// <summary>
		/// Gets the selected item in the general group.
		/// It is -1 if the current view does not belong to the group.
		/// </summary>
		public int GeneralSelectedIndex => _subViewItems.Items
		                                                .Where(i => i.Group.Equals(SettingMenuGroup.General))
		                                                .ToList()
		                                                .FindIndex(i => i.Page.Equals(_currentView));

		/// <summary>
		/// Gets the selected item in the system group.
		/// It is -1 if the current view does not belong to the group.
		/// </summary>
		public int SystemSelectedIndex => _subViewItems.Items
		                                               .Where(i => i.Group.Equals(SettingMenuGroup.System))
		                                               .ToList()
		                                               .FindIndex(i => i.Page.Equals(_currentView));

		#endregion

		#endregion

		#region CONSTRUCTOR

		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="principal">Principal, which is logged in</param>
		/// <param name="messenger">IEventAggregator</param>
		/// <param name="subViewItems">Services for new sub view items.</param>
		[ImportingConstructor]
		public SettingsMenuViewModel(IAppPrincipal principal, IEventAggregator messenger, ISettingsSubViewItems subViewItems)
		{
			_principal = principal;
			_messenger = messenger;
			_subViewItems = subViewItems;

			_messenger.Subscribe(this);

			// The flag lives in a shared singleton, so a new menu starts clean even if a previous
			// menu instance left it set.
			SettingsSingleton.Instance.UnsavedDataAvailable = false;

			// Show the default sub view
			ShowView(SettingMenuPage.MyAccount).ToList();
		}

		#endregion

		#region OVERRIDES

		/// <summary>
		/// Disposes the current settings sub view and unsubscribes from the messenger.
		/// </summary>
		/// <param name="disposing">Is called from user code?</param>
		/// <param name="disposed">Was the object disposed before?</param>
		public override void Dispose(bool disposing, bool disposed)
		{
			// Runs on every call, including a repeated Dispose, so the current sub view is
			// disposed before the unsubscribe check.
			ViewModelSettings = null;

			if (!disposed)
				_messenger.Unsubscribe(this);

			base.Dispose(disposing, disposed);
		}

		#endregion

		#region METHODS

		/// <summary>
		/// Sets the new view to the sub view element of this view. 
		/// </summary>
		/// <param name="page">the enum which identifies the view.</param>
		/// <returns>IEnumerable</returns>
		public IEnumerable<IResult> ShowView(SettingMenuPage page)
		{
			// Stored in a field because the confirmation dialog completes asynchronously and
			// ConfirmDataChangedDialog reads the requested page from here.
			_nextView = page;

			// Do not change the view if the clickedItem is selected
			if (_nextView.Equals(_currentView))
				yield break;

			// Show a Dialog if changes are available
			if (SettingsSingleton.Instance.UnsavedDataAvailable && ViewModelSettings != null)
				yield return ServiceLocator.Instance.Resolve<ICoRoutineFactory>().ConfirmationDialog(Resources.DiscardChangedDataDialogHeader, Resources.DiscardChangedDataDialogText)
				                           .ExecuteAsync(ConfirmDataChangedDialog);

			// No need to show a dialog, set the new view.
			else
			{
				_currentView = _nextView;
				// First throws if no registered item matches the page, so every page passed in
				// must have an item in _subViewItems.
				ViewModelSettings = _subViewItems.Items.First(i => i.Page.Equals(_currentView)).GetView();
			}
		}

		/// <summary>
		/// Confirms the dialog for changed data
		/// </summary>
		private void ConfirmDataChangedDialog(ResultCompletionEventArgs args)
		{
			// User clicked cancel, do not change view.
			if (args.WasCancelled)
			{
				// The menu control already moved its selection to the clicked item; re-raising
				// these notifications moves it back to the page that is still shown.
				NotifyOfPropertyChange(() => UserManagementSelectedIndex);
				NotifyOfPropertyChange(() => AlphaControlSelectedIndex);
				NotifyOfPropertyChange(() => GeneralSelectedIndex);
				NotifyOfPropertyChange(() => SystemSelectedIndex);
			}
			// Discard changes and show the new view.
			else
			{
				// Cleared before the new view is created, so a DataModifiedMessage published while
				// it is built still marks the new page as modified.
				SettingsSingleton.Instance.UnsavedDataAvailable = false;
				_currentView = _nextView;
				ViewModelSettings = _subViewItems.Items.First(i => i.Page.Equals(_currentView)).GetView();
			}
		}

		/// <summary>
		/// Back button click event.
		/// </summary>
		public IEnumerable<IResult> Back()
		{
			// The dialog result is not inspected, so GoBackMessage is published after the dialog
			// whether the user confirms or cancels.
			if (SettingsSingleton.Instance.UnsavedDataAvailable)
				yield return ServiceLocator.Instance.Resolve<ICoRoutineFactory>().ConfirmationDialog(Resources.DiscardChangedDataDialogHeader, Resources.DiscardChangedDataDialogText)
				                           .ExecuteAsync();

			_messenger.Publish(new GoBackMessage());
		}

		/// <summary>
		/// Handles the message.
		/// </summary>
		public void Handle(DataModifiedMessage message)
		{
			SettingsSingleton.Instance.UnsavedDataAvailable = true;
		}

		/// <summary>
		/// Handles the message.
		/// </summary>
		public void Handle(DataSavedOrDiscardedMessage orDiscardedMessage)
		{
			SettingsSingleton.Instance.UnsavedDataAvailable = false;
		}

		#endregion
	}
}
