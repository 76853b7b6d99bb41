/*
 * Serves as the shared base for master-detail editing screens. It loads database entities into a
 * bindable list, turns the selected entity into an editable view object held as ActiveRecord, and
 * writes that object back or deletes it through repositories. The first edit after a save or
 * discard sets a dirty flag and publishes DataModifiedMessage once, and DiscardChanges clears the
 * flag and publishes DataSavedOrDiscardedMessage. Selecting another record while dirty asks for
 * confirmation asynchronously before switching. Subclasses supply the conversion between the two
 * object types and may override the filtering, ordering, navigation includes, save hooks and
 * permission checks the base calls.
 */
using Caliburn.Micro;
using Elronex.AccessManagement.Enums;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.Library;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
namespace Elronex.AlphaControl.Application.ViewModels
{
	public abstract class DataViewModelBase<TDatabaseObject, TViewObject> : ViewModelBase
		where TDatabaseObject : class, IDbEntityWithID, new()
		where TViewObject : class, IModelView
	{
		private TViewObject _activeRecord;
		private BindableCollection<TDatabaseObject> _dataList;
		private TDatabaseObject _selectedRecord;
		private int _selectedIndex;
		private ModuleDataMode _dataMode;
		private readonly IAppPrincipal _principal;
		private bool _isDetailsVisibile;

		private readonly IEventAggregator _messenger;
		/// <summary>
		/// Holds the requested selection while the discard confirmation is open, so
		/// ConfirmChangeRecordDialog can apply it after the dialog closes.
		/// </summary>
		private TDatabaseObject _nextSelectedRecord;

		public string AdditionalOnSaveSuccessText { get; set; }
		public bool UnsavedDataAvailable { get; private set; }

		public TViewObject ActiveRecord
		{
			get { return _activeRecord; }
			// The change handler moves from the old record to the new one, so edits on a replaced
			// record no longer mark this screen dirty. OnActiveRecordChanged runs before the
			// property notification, so listeners to ActiveRecord already see the updated
			// DataMode.
			set
			{
				if (_activeRecord is INotifyPropertyChanged)
				{
					((INotifyPropertyChanged)_activeRecord).PropertyChanged -= OnActiveRecordNotifyOfPropertyChanged;
				}
				_activeRecord = value;
				if (_activeRecord is INotifyPropertyChanged)
				{
					((INotifyPropertyChanged)_activeRecord).PropertyChanged += OnActiveRecordNotifyOfPropertyChanged;
				}
				OnActiveRecordChanged(_activeRecord);
				NotifyOfPropertyChange(() => ActiveRecord);
			}
		}

		/// <summary>
		/// Any property change on the active record marks the data dirty. The message goes out only
		/// on the first change, because the flag stays set until DiscardChanges clears it. CanSave
		/// is re-queried only for records implementing IDataErrorInfo, whose Error feeds
		/// CheckCanSave.
		/// </summary>
		protected virtual void OnActiveRecordNotifyOfPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (sender is IDataErrorInfo)
			{
				NotifyOfPropertyChange(() => CanSave);
			}

			if (!UnsavedDataAvailable)
			{
				_messenger.Publish(new DataModifiedMessage());
				UnsavedDataAvailable = true;
			}
		}

		public ObservableCollection<TDatabaseObject> DataCollection
		{
			get { return _dataList; }
		}

		public TDatabaseObject SelectedRecord
		{
			get { return _selectedRecord; }
			// Every assignment, including null or the same record, runs OnSelectedRecordChanged,
			// which may replace ActiveRecord or open the discard confirmation.
			set
			{
				_selectedRecord = value;
				OnSelectedRecordChanged(this, new SelectedRecordChangedEventArgs(_selectedRecord));
				NotifyOfPropertyChange(() => SelectedRecord);
			}
		}

		public bool CanDelete { get { return CheckCanDelete(); } }

		public bool IsDetailsVisibile
		{
			get { return _isDetailsVisibile; }
			set
			{
				_isDetailsVisibile = value;
				NotifyOfPropertyChange(() => IsDetailsVisibile);
			}
		}
		public bool CanSave { get { return CheckCanSave(); } }

		public bool CanPrint { get { return CheckCanPrint(); } }

		public bool CanExport { get { return CheckCanExport(); } }

		public ModuleDataMode DataMode
		{
			get { return _dataMode; }
			// CanDelete depends on DataMode, so it is re-announced along with it.
			private set
			{
				_dataMode = value;
				NotifyOfPropertyChange(() => DataMode);
				NotifyOfPropertyChange(() => CanDelete);
			}
		}

		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set
			{
				_selectedIndex = value;
				NotifyOfPropertyChange(() => SelectedIndex);
			}
		}
		/// <summary>
		/// Starts with an empty collection and no database query; InitDataCollection(false), called
		/// after a save or delete, is what loads rows.
		/// </summary>
		protected DataViewModelBase()
		{
			_principal = ServiceLocator.Instance.Resolve<IAppPrincipal>();
			_messenger = ServiceLocator.Instance.Resolve<IEventAggregator>();

			InitDataCollection(true);

			DataMode = ModuleDataMode.Nothing;
		}

		protected abstract TDatabaseObject ConvertToDatabaseObject(TViewObject viewObject);
		protected abstract TViewObject ConvertToViewObject(TDatabaseObject databaseObject);
		protected abstract TViewObject CreateEmptyViewObject();

		/// <summary>
		/// The steps after the confirmation run only if the coroutine continues past it. DataMode
		/// is set after ActiveRecord because the setter's OnActiveRecordChanged switches any
		/// non-null record to EditRecord. Clearing SelectedRecord afterwards keeps the new empty
		/// record, since OnSelectedRecordChanged ignores null.
		/// </summary>
		public virtual IEnumerable<IResult> AddNewRecord()
		{
			if (UnsavedDataAvailable)
				yield return new MessengerConfirmationRoutine(Resources.DiscardChangedDataDialogHeader,
																Resources.DiscardChangedDataDialogText);

			DiscardChanges();

			ActiveRecord = CreateEmptyViewObject();
			DataMode = ModuleDataMode.NewRecord;
			NotifyOfPropertyChange(() => CanDelete);
			SelectedRecord = default(TDatabaseObject);
		}

		/// <summary>
		/// After confirmation, the private overload deletes the row and sets DataMode to Nothing.
		/// Clearing ActiveRecord leaves that mode alone because OnActiveRecordChanged ignores null,
		/// and the list is then reloaded from the database with no selection.
		/// </summary>
		public virtual IEnumerable<IResult> DeleteRecord()
		{
			yield return new MessengerConfirmationRoutine(Resources.SettingsUsersConfirmationDeleteHeader,
															Resources.SettingsUsersConfirmationDeleteMessage);

			if (ActiveRecord != null)
			{
				DeleteRecord(ActiveRecord);
				ActiveRecord = null;
				DiscardChanges();
				InitDataCollection(false);
			}
		}

		public virtual void FirstRecord()
		{
			// Does nothing when the collection is empty.
			if (DataCollection.Count > 0)
				SelectedRecord = DataCollection.First();
		}

		public virtual void LastRecord()
		{
			if (DataCollection.Count > 0)
				SelectedRecord = DataCollection.Last();
		}

		/// <summary>
		/// With nothing selected the lookup gives -1, so index 0 picks the first record. At the
		/// last record the index equals Count, and the selection stays.
		/// </summary>
		public void NextRecord()
		{
			int selectedRecordIndex = GetIndexOfSelectedRecord() + 1;

			if (selectedRecordIndex > -1 && selectedRecordIndex < DataCollection.Count)
				SelectedRecord = DataCollection[selectedRecordIndex];
		}

		public virtual void OnActiveRecordChanged(TViewObject newActiveRecord)
		{
			if (newActiveRecord != null)
			{
				IsDetailsVisibile = true;
				NotifyOfPropertyChange(() => CanSave);
				DataMode = ModuleDataMode.EditRecord;
			}
		}

		public virtual void OnAfterRecordDeleted(TViewObject record)
		{
			IsDetailsVisibile = false;
		}

		public void FilterItems(System.Windows.Controls.TextBox textbox)
		{
			ApplyFilter(DataCollection, textbox.Text);
		}

		/// <summary>
		/// With nothing selected (-1 - 1 = -2) or at the first record (0 - 1 = -1), the index is
		/// negative and the selection stays.
		/// </summary>
		public void PreviousRecord()
		{
			int selectedRecordIndex = GetIndexOfSelectedRecord() - 1;

			if (selectedRecordIndex >= 0)
				SelectedRecord = DataCollection[selectedRecordIndex];
		}

		/// <summary>
		/// Exceptions from the save are logged and turned into an error message rather than
		/// rethrown. On success, AdditionalOnSaveSuccessText, when set, is appended on a new line
		/// after the standard message.
		/// </summary>
		public IEnumerable<IResult> SaveRecord()
		{
			bool isSuccess = false;

			if (CanSaveActiveRecord())
			{
				try
				{
					SaveRecord(ActiveRecord);
					isSuccess = true;
				}
				catch (Exception ex)
				{
					Logger.Error(ex, ex.Message);
				}

				if (!isSuccess)
					yield return new MessengerErrorRoutine(Resources.MessageDataErrorDuringSave);
				else
				{
					string successMessage = string.IsNullOrEmpty(AdditionalOnSaveSuccessText)
												? Resources.MessageDataSuccessfullySaved
												: Resources.MessageDataSuccessfullySaved + Environment.NewLine +
												AdditionalOnSaveSuccessText;

					yield return new MessengerInfoRoutine(successMessage);
				}
			}
			else
			{
				yield return new MessengerInfoRoutine(GetSaveActiveRecordNotPossibleText());
			}
		}

		/// <summary>
		/// There are three cases. When dirty and the new record has another ID, a confirmation
		/// starts asynchronously and the switch waits for ConfirmChangeRecordDialog. When dirty
		/// with the same ID, the edits are kept. When clean, the record is converted at once. A
		/// null selection never changes ActiveRecord.
		/// </summary>
		protected virtual void OnSelectedRecordChanged(object sender, SelectedRecordChangedEventArgs e)
		{
			_nextSelectedRecord = e.Record;
			
			if (UnsavedDataAvailable && _nextSelectedRecord != null)
			{
				if (!_nextSelectedRecord.ID.Equals(ActiveRecord.ID))
				{
					var confirmationRoutine =
						new MessengerConfirmationRoutine(Resources.DiscardChangedDataDialogHeader,
														 Resources.DiscardChangedDataDialogText);
					Coroutine.BeginExecute(confirmationRoutine.GetEnumerator(), null, ConfirmChangeRecordDialog);
				}
			}
			else if (!UnsavedDataAvailable && _nextSelectedRecord != null)
			{
				ActiveRecord = ConvertToViewObject(_nextSelectedRecord);
			}
        }
		
		/// <summary>
		/// On cancel, the list selection moves back to the row whose ID matches the active record,
		/// or is cleared to -1 when that record is not in the list, as with an unsaved new record.
		/// </summary>
		private void ConfirmChangeRecordDialog(object sender, ResultCompletionEventArgs args)
		{
			if (!args.WasCancelled && _nextSelectedRecord != null)
			{
				ActiveRecord = ConvertToViewObject(_nextSelectedRecord);
				DiscardChanges();
			}
			else
			{
				TDatabaseObject selectedDbObject = DataCollection.FirstOrDefault(record => record.ID.Equals(ActiveRecord.ID));

				if (selectedDbObject != null)
				{
					SelectedIndex = DataCollection.IndexOf(selectedDbObject);
				}
				else
				{
					SelectedIndex = -1;
				}
			}
		}

		protected void DiscardChanges()
		{
			UnsavedDataAvailable = false;
			_messenger.Publish(new DataSavedOrDiscardedMessage());
		}

		/// <summary>
		/// With skipSelection true, only an empty collection is created. Otherwise database
		/// predicates become chained Where clauses, and the ordering and client predicates then run
		/// in memory. A non-null result from ReorderDataCollection replaces the list, and the
		/// selection index is always reset to -1.
		/// </summary>
		protected virtual void InitDataCollection(bool skipSelection = false)
		{
			if (_dataList != null)
				_dataList.Clear();

			IEnumerable<TDatabaseObject> reordered;
			if (skipSelection)
			{
				_dataList = new BindableCollection<TDatabaseObject>();
			}
			else
			{
				using (var repository = ServiceLocator.Instance.Resolve<IDatabaseRepositoryFactory>().CreateDatabaseRepository<TDatabaseObject>(false, true, true))
				{
                    IQueryable<TDatabaseObject> query = repository.Query();

                    query = IncludeNagivationProperties(query);

                    query = GetWherePredicate(ExpressionTarget.Database).Aggregate(query, (current, predicate) => current.Where(predicate).AsQueryable());

                    // GetDataOrdering and GetDescendingOrderBy return delegates, not expressions,
                    // so this OrderBy is the in-memory LINQ version and executes the query. With
                    // the default constant keys, rows keep the order the database returned.
                    query = query.OrderBy(GetDataOrdering()).ThenByDescending(GetDescendingOrderBy()).AsQueryable();

					var localPredicates = GetWherePredicate(ExpressionTarget.Client).ToList();
					// Client predicates are checked against the loaded rows. An item stays only if
					// it satisfies all of them, so with the default single always-true predicate
					// every item passes.
					query = query.ToList().Where(item => localPredicates.All(pred => pred.Compile().Invoke(item))).AsQueryable();

					_dataList = new BindableCollection<TDatabaseObject>(query);
				}
			}


			reordered = ReorderDataCollection();

			if (reordered != null)
			{
				_dataList = new BindableCollection<TDatabaseObject>(reordered);
			}

			SelectedIndex = -1;

			NotifyOfPropertyChange(() => DataCollection);
		}

		protected virtual IEnumerable<TDatabaseObject> ReorderDataCollection()
		{
			return null;
		}

		protected virtual void SaveRecord(TViewObject viewObject)
		{
			if (viewObject != null)
			{
				SaveToDatabase(viewObject);
				InitDataCollection(false);
				SetSelected(viewObject);

				OnSaveComplete();
			}
		}

        /// <summary>
        /// The index is found by ID, so the converted object need not be the same instance as the
        /// list entry.
        /// </summary>
        protected virtual void SetSelected(TViewObject viewObject)
		{
			var selectedDbObject = ConvertToDatabaseObject(viewObject);
			SelectedRecord = selectedDbObject;
			SelectedIndex = GetIndexOfSelectedRecord();
		}

		protected virtual Func<TDatabaseObject, object> GetDescendingOrderBy()
		{
			return o => 1;
		}

		protected virtual IEnumerable<Expression<Func<TDatabaseObject, object>>> GetNavigationProperties()
		{
			return Enumerable.Empty<Expression<Func<TDatabaseObject, object>>>();
		}

        /// <summary>
        /// The same method serves both targets, and the default yields one always-true predicate
        /// for either.
        /// </summary>
        protected virtual IEnumerable<Expression<Func<TDatabaseObject, bool>>> GetWherePredicate(ExpressionTarget expressionTarget)
		{
			yield return o => true;
		}

		protected virtual Func<TDatabaseObject, object> GetDataOrdering()
		{
			return o => 1;
		}

		protected virtual void RefreshDataCollection()
		{
			_dataList.Refresh();
		}

		protected virtual bool GetFilterResultForItem(TDatabaseObject item, string searchPhrase)
		{
			return true;
		}

		private IQueryable<TDatabaseObject> IncludeNagivationProperties(IQueryable<TDatabaseObject> query)
		{
			foreach (var navigationProperty in GetNavigationProperties())
			{

				query = query.Include(navigationProperty);
			}
			return query;
		}

		/// <summary>
		/// The filter is set on the source's default collection view, so bound controls show only
		/// items passing GetFilterResultForItem. An empty or null phrase removes the filter.
		/// </summary>
		private void ApplyFilter(object source, string searchPhrase)
		{
			var itemSourceList = System.Windows.Data.CollectionViewSource.GetDefaultView(source);
			if (string.IsNullOrEmpty(searchPhrase)) itemSourceList.Filter = null;
			else
			{
				itemSourceList.Filter = o =>
				{
					TDatabaseObject item = (TDatabaseObject)o;
					return GetFilterResultForItem(item, searchPhrase);
				};
			}
		}

		protected virtual void OnSaveComplete()
		{
		}

		/// <summary>
		/// Deletion needs administrator status or the Edit right, plus an existing record shown in
		/// EditRecord mode.
		/// </summary>
		protected virtual bool CheckCanDelete()
		{
			return (_principal.IsAdministrator || _principal.HasAccessRight(AccessRight.Edit)) && DataMode == ModuleDataMode.EditRecord;
		}

		protected virtual bool CheckCanSave()
		{
			var record = ActiveRecord as IDataErrorInfo;
			if (record != null)
				return string.IsNullOrEmpty(record.Error) && (_principal.IsAdministrator || _principal.HasAccessRight(AccessRight.Save));

			return _principal.IsAdministrator || _principal.HasAccessRight(AccessRight.Save);
		}

		protected virtual bool CheckCanPrint()
		{
			return _principal.IsAdministrator || _principal.HasAccessRight(AccessRight.Print);
		}

		protected virtual bool CheckCanExport()
		{
			return _principal.IsAdministrator;
		}


		/// <summary>
		/// Looks up the entity by the view object's ID in a new context, or, when none exists,
		/// creates one, calls OnBeforeInsert and inserts it. OnBeforeSave, SaveChanges and
		/// OnAfterSave run only while UnsavedDataAvailable is set, and DiscardChanges then clears
		/// the flag.
		/// </summary>
		protected virtual void SaveToDatabase(TViewObject viewObject)
		{
			using (var context = new AlphaControlFactory().CreateAlphaControl())
			{
				TDatabaseObject record;
				using (var repository = new DatabaseRepository<TDatabaseObject>(context))
				{
					record = repository.FirstOrDefault(item => item.ID == viewObject.ID);

					if (record == null)
					{
						record = new TDatabaseObject();
						OnBeforeInsert(record);
						repository.Insert(record);
					}
				}

				if (UnsavedDataAvailable)
				{
					OnBeforeSave(viewObject, record, context);

					context.SaveChanges();

					OnAfterSave(viewObject, record, context);

					DiscardChanges();

					_messenger.Publish(new DataSavedOrDiscardedMessage());
				}
			}
		}

		protected virtual void OnBeforeSave(TViewObject source, TDatabaseObject destination, Elronex.AlphaService.Database.AlphaControl context)
		{
		}

		protected virtual void OnAfterSave(TViewObject source, TDatabaseObject destination, Elronex.AlphaService.Database.AlphaControl context)
		{
			RefreshDataCollection();
		}

		protected virtual void OnBeforeInsert(TDatabaseObject record)
		{
		}

		private void DeleteRecord(TViewObject record)
		{
			DeleteFromDatabase(record);
			OnAfterRecordDeleted(record);
			DataMode = ModuleDataMode.Nothing;
		}

		/// <summary>
		/// A stub entity carrying only the ID is attached and marked deleted, so the row is removed
		/// without being loaded first.
		/// </summary>
		protected virtual void DeleteFromDatabase(TViewObject viewObject)
		{
			using (var repository = new DatabaseRepository<TDatabaseObject>(true, true, true))
			{
				var objectToDelete = new TDatabaseObject {ID = viewObject.ID};

				repository.Attach(objectToDelete);
				repository.Delete(objectToDelete);

				repository.SaveChanges();
			}
		}

		protected virtual void OnBeforeDelete(TDatabaseObject record)
		{
		}

		protected virtual bool CanSaveActiveRecord()
		{
			return true;
		}

		protected virtual string GetSaveActiveRecordNotPossibleText()
		{
			return "Validation of data failed. Saving not possible.";
		}

		/// <summary>
		/// Searches the list linearly by ID and returns -1 when nothing is selected or the selected
		/// ID is not in the list.
		/// </summary>
		private int GetIndexOfSelectedRecord()
		{
			int result = -1;

			if (SelectedRecord != null)
			{
				int index = 0;
				foreach (TDatabaseObject dbObject in DataCollection)
				{
					if (SelectedRecord.ID == dbObject.ID)
					{
						result = index;
						break;
					}

					index++;
				}
			}

			return result;
		}

		public class SelectedRecordChangedEventArgs : EventArgs
		{
			private readonly TDatabaseObject _selectedRecord;

			public TDatabaseObject Record { get { return _selectedRecord; } }

			public SelectedRecordChangedEventArgs(TDatabaseObject record)
			{
				_selectedRecord = record;
			}
		}
	}
}
