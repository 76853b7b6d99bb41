/*
 * Filters database records of one entity type through pluggable filter providers and shows the
 * results as checkable proxies. It keeps selected and total counts for those proxies, and it
 * saves, loads and deletes per-user filter presets as protobuf blobs in the database. Subclasses
 * register providers with AddFilterProvider, and GetWherePredicate hands their predicates to the
 * base class. ExecuteFilter and its variants rebuild FilteredDataCollection inside Invoke.Async
 * and attach ProxyOnPropertyChanged, which keeps CountSelectedRecords current as single checkboxes
 * change. The _processProxyPropertyChangeEvent flag mutes that handler during bulk updates.
 * SaveFilter opens a dialog in EditViewModel, Accept persists the provider settings, and setting
 * SelectedUserFilter pushes a stored preset back into the providers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using ProtoBuf;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering
{
    /// <summary>
    /// View model base that pairs a database entity type with the view type shown for it.
    /// GetFilterType maps only Incident and DatalogRecord to a filter type, so saving a preset
    /// throws for any other TDatabaseObject.
    /// </summary>
    public abstract class FilteringViewModelBase<TDatabaseObject, TViewObject> :
        DataViewModelBase<TDatabaseObject, TViewObject>, IEditShell,
        IHandle<CultureChangeMessage>
        where TDatabaseObject : class, IDbEntityWithID, new()
        where TViewObject : class, IModelView
    {
        /// <summary>
        /// Resolved in the constructor; it is used to publish overlay and navigation messages and
        /// is subscribed so that Handle receives culture changes.
        /// </summary>
        protected readonly IEventAggregator _messenger;
        /// <summary>
        /// Providers registered by the subclass, exposed as both Filter and
        /// FilterControlCollection; when two providers share a type, the first one added wins every
        /// FirstOrDefault lookup below.
        /// </summary>
        private readonly BindableCollection<IFilterProvider<TDatabaseObject>> _filterProviders;

        /// <summary>
        /// Dialog currently shown by the edit shell; the setter disposes the previous value.
        /// </summary>
        private object _editViewModel;
        private readonly BindableCollection<FilterProxy> filteredDataCollection;
        /// <summary>
        /// -1 means no index; the SelectedUserFilter setter resets it to -1 on every assignment.
        /// </summary>
        private int _selectedUserFilterIndex = -1;

        /// <summary>
        /// Presets of the current user for this entity's filter type, refilled by
        /// ReloadUserFilterSettings.
        /// </summary>
        private readonly BindableCollection<FilterSetting> _userFilter;
        private FilterSetting _selectedUserFilter;
        /// <summary>
        /// ToggleSelectAll applies this value to all proxies and then inverts the field directly,
        /// without raising a change notification.
        /// </summary>
        private bool _isEveryEntityChecked;
        private int _countSelectedRecords;
        private int _countTotalRecords;

        /// <summary>
        /// While false, ProxyOnPropertyChanged ignores proxy changes, so bulk updates do not adjust
        /// the count one by one; each bulk path sets the count itself afterwards.
        /// </summary>
        private bool _processProxyPropertyChangeEvent = true;
        private BindableCollection<UserControl> _filterProviderCollection;

        /// <summary>
        /// Only the Changed kind reacts. It makes bindings re-read the localized format strings and
        /// rebuilds the result proxies, so converted view objects are produced again under the new
        /// culture.
        /// </summary>
        public virtual void Handle(CultureChangeMessage message)
        {
            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                NotifyOfPropertyChange(() => FilteringControlSelectedRecordsFormatStringOf);
                NotifyOfPropertyChange(() => FilteringControlSelectedRecordsFormatStringSelected);

                ExecuteFilter();
            }
        }

        /// <summary>
        /// _userFilter must exist before ReloadUserFilterSettings runs, because that method clears
        /// and fills it through UserFilter; subscription comes last, after all state is set up.
        /// </summary>
        protected FilteringViewModelBase()
        {
            _filterProviders = new BindableCollection<IFilterProvider<TDatabaseObject>>();
            filteredDataCollection = new BindableCollection<FilterProxy>();
            _filterProviderCollection = new BindableCollection<UserControl>();

            _userFilter = new BindableCollection<FilterSetting>();

            _messenger = ServiceLocator.Instance.Resolve<IEventAggregator>();
            ReloadUserFilterSettings();

            _messenger.Subscribe(this);
        }

        /// <summary>
        /// Refresh raises a reset notification, so views bound to Filter or FilterControlCollection
        /// re-read the whole list.
        /// </summary>
        protected void AddFilterProvider(IFilterProvider<TDatabaseObject> provider)
        {
            _filterProviders.Add(provider);
            _filterProviders.Refresh();
        }

        /// <summary>
        /// Replaces the preset list with the rows whose FilterType matches this entity type and
        /// whose UserId is the logged-in identity's Id.
        /// </summary>
        private void ReloadUserFilterSettings()
        {
            UserFilter.Clear();

            using (var rep = new DatabaseRepository<FilterSetting>(true, true, true))
            {
                var reporsitoryResult = rep.SelectAll()
                                           .Where(record =>
                                                  record.FilterType == GetFilterType() &&
                                                  record.UserId ==
                                                  IoC.Get<IAppPrincipal>().AppIdentity.Id);
                UserFilter.AddRange(reporsitoryResult);
            }
        }

        public bool IsEveryEntityChecked
        {
            get { return _isEveryEntityChecked; }
            set
            {
                _isEveryEntityChecked = value;

                NotifyOfPropertyChange(() => IsEveryEntityChecked);
            }
        }

        /// <summary>
        /// The setter disposes the old value if it is IDisposable, so a dialog closed through
        /// Cancel or Accept (both set null) is disposed.
        /// </summary>
        public object EditViewModel
        {
            get
            {
                return _editViewModel;
            }
            protected set
            {
                if (_editViewModel is IDisposable)
                    (_editViewModel as IDisposable).Dispose();

                _editViewModel = null;
                _editViewModel = value;
                NotifyOfPropertyChange(() => EditViewModel);
            }
        }

        #region Edit Shell related Propertys and Commands

        public void Cancel()
        {
            CloseEditView();
        }

        /// <summary>
        /// Clears the dialog and resets the base class's active and selected records to null, since
        /// both type parameters are reference types.
        /// </summary>
        private void CloseEditView()
        {
            EditViewModel = null;
            ActiveRecord = default(TViewObject);
            SelectedRecord = default(TDatabaseObject);
        }

        /// <summary>
        /// Acts only when the open dialog is the save-filter dialog; for any other dialog, or none,
        /// it does nothing.
        /// </summary>
        public void Accept()
        {
            if (EditViewModel is SaveFilterDialogViewModel)
            {
                var saveSettings = new FilterSetting();
                saveSettings.FilterName = ((SaveFilterDialogViewModel) EditViewModel).FilterName;
                saveSettings.FilterDesc = ((SaveFilterDialogViewModel) EditViewModel).FilterDescription;
                saveSettings.UserId = IoC.Get<IAppPrincipal>().AppIdentity.Id;

                // Each lookup returns the first provider of that type, or null when this view
                // registered none.
                var timeRangeModel = _filterProviders.OfType<TimeRangeFilterViewModel>().FirstOrDefault();
                var datalogTimerRange = _filterProviders.OfType<DatalogTimeRangeFilterViewModel>().FirstOrDefault();
                var textSearchModel = _filterProviders.OfType<TextSearchFilterViewModel>().FirstOrDefault();
                var datalogKeywordModel = _filterProviders.OfType<DatalogKeywordFilterViewModel>().FirstOrDefault();
                var icmAlarmModel = _filterProviders.OfType<IcmAlarmFilterViewModel>().FirstOrDefault();
                var iecEventModel = _filterProviders.OfType<DatalogTypeFilterViewModel>().FirstOrDefault();
                var ssAlarmModel = _filterProviders.OfType<DatalogAlarmFilterViewModel>().FirstOrDefault();


                // Missing alarm and type providers are replaced by new instances, so those three
                // sections are always written, with default values. The time range and text search
                // sections stay null when neither of their provider variants exists.
                if (icmAlarmModel == null)
                {
                    icmAlarmModel = new IcmAlarmFilterViewModel();
                }
                if (iecEventModel == null)
                {
                    iecEventModel = new DatalogTypeFilterViewModel();
                }
                if (ssAlarmModel == null)
                {
                    ssAlarmModel = new DatalogAlarmFilterViewModel();
                }

                var settings = new FilterSettingsContainer
                               {
                                   icm_alarm_settings = icmAlarmModel.ToProtoBuf(),
                                   datalog_type_settings = iecEventModel.ToProtoBuf(),
                                   datallog_alarm_settings = ssAlarmModel.ToProtoBuf()
                               };
                // Both time range variants write the same field, with TimeRangeFilterViewModel
                // taking precedence. LoadUserFilter reads that field into either variant, so a
                // preset can move between the two kinds of view.
                if (timeRangeModel != null)
                {
                    settings.time_range_settings = timeRangeModel.ToProtoBuf();
                }
                else if (datalogTimerRange != null)
                {
                    settings.time_range_settings = datalogTimerRange.ToProtoBuf();
                }

                if (textSearchModel != null)
                {
                    settings.text_search_settings = textSearchModel.ToProtoBuf();
                }
                else if (datalogKeywordModel != null)
                {
                    settings.text_search_settings = datalogKeywordModel.ToProtoBuf();
                }

                // protobuf-net writes the container into the stream; ToArray copies the whole
                // buffer whatever the stream position is.
                using (var memStream = new MemoryStream())
                {
                    Serializer.Serialize(memStream, settings);
                    memStream.Flush();
                    saveSettings.FilterObject = memStream.ToArray();
                }

                // Tags the preset with the entity kind, so ReloadUserFilterSettings lists it only
                // in views of the same type.
                saveSettings.FilterType = GetFilterType();

                // Insert only stages the row; SaveChanges commits it before the repository is
                // disposed.
                using (var rep = new DatabaseRepository<FilterSetting>(true, true, true))
                {
                    rep.Insert(saveSettings);
                    rep.SaveChanges();
                }

                CloseEditView();
                // Reloading after the insert makes the new preset appear in UserFilter.
                ReloadUserFilterSettings();
            }
        }
        #endregion

        #region FilteredDataCollection related Propertys and Commands
        public IEnumerable<IFilterProvider<TDatabaseObject>> Filter
        {
            get { return _filterProviders; }
        }

        public BindableCollection<FilterProxy> FilteredDataCollection
        {
            get { return filteredDataCollection; }
        }

        public BindableCollection<IFilterProvider<TDatabaseObject>> FilterControlCollection
        {
            get { return _filterProviders; }
        }

        public BindableCollection<FilterSetting> UserFilter
        {
            get { return _userFilter; }
        }

        /// <summary>
        /// Collects the IDs of checked proxies into a list, so later checkbox changes do not alter
        /// the result; with no proxies it returns an empty sequence.
        /// </summary>
        public IEnumerable<Guid> GetSelectedRecords()
        {
            if (FilteredDataCollection.Any())
            {
                return FilteredDataCollection.Where(r => r.IsChecked).Select(x => x.Proxy.ID).ToList();
            }

            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Read from Resources on every get; Handle raises change notifications so the text follows
        /// the current culture.
        /// </summary>
        public string FilteringControlSelectedRecordsFormatStringOf
        {
            get { return Resources.FilteringControlSelectedRecordsFormatStringOf; }
        }

        public string FilteringControlSelectedRecordsFormatStringSelected
        {
            get { return Resources.FilteringControlSelectedRecordsFormatStringSelected; }
        }

        /// <summary>
        /// Assigning a non-null preset immediately loads its settings into the providers but does
        /// not run the query; ExecuteSpecificFilter does that. Assigning null leaves the providers
        /// as they are.
        /// </summary>
        public FilterSetting SelectedUserFilter
        {
            get { return _selectedUserFilter; }
            set
            {
                _selectedUserFilter = value;

                if (_selectedUserFilter != null)
                {
                    LoadUserFilter(_selectedUserFilter);
                }

                SelectedUserFilterIndex = -1;

                NotifyOfPropertyChange(() => SelectedUserFilter);
                NotifyOfPropertyChange(() => CanDeleteFilter);
            }
        }

        public int SelectedUserFilterIndex
        {
            get { return _selectedUserFilterIndex; }
            set
            {
                _selectedUserFilterIndex = value;
                NotifyOfPropertyChange(() => SelectedUserFilterIndex);
            }
        }


        /// <summary>
        /// Delete and export availability depend on this count, so their Can properties are
        /// re-notified on every change.
        /// </summary>
        public int CountSelectedRecords
        {
            get { return _countSelectedRecords; }
            set
            {
                _countSelectedRecords = value;
                NotifyOfPropertyChange(() => CountSelectedRecords);
                NotifyOfPropertyChange(() => CanDelete);
                NotifyOfPropertyChange(() => CanExport);
            }
        }


        /// <summary>
        /// Export also needs at least one checked record: with 0 selected it returns false even
        /// when the base allows export.
        /// </summary>
        protected override bool CheckCanExport()
        {
            return base.CheckCanExport() && CountSelectedRecords > 0;
        }

        public int CountTotalRecords
        {
            get { return _countTotalRecords; }
            set
            {
                _countTotalRecords = value;
                NotifyOfPropertyChange(() => CountTotalRecords);
            }
        }

        /// <summary>
        /// Iterator: it yields, in registration order, the predicate of each provider whose Target
        /// equals the requested target and whose CanBeApplied is true. Providers that do not apply
        /// add nothing, and with none matching the sequence is empty.
        /// </summary>
        protected override IEnumerable<Expression<Func<TDatabaseObject, bool>>> GetWherePredicate(
            ExpressionTarget expressionTarget)
        {
            if (_filterProviders != null)
            {
                foreach (var provider in _filterProviders.Where(
                    item => item.Target.Equals(expressionTarget) && item.CanBeApplied))
                {
                    yield return provider.GetPredicate();
                }
            }
            else
            {
                base.GetWherePredicate(expressionTarget);
            }
        }

        /// <summary>
        /// Bulk toggle. Muting the per-proxy handler stops each IsChecked change from moving the
        /// count, and the finally block restores it even if a handler throws. The count is then set
        /// in one step: with 40 proxies and the field true it becomes 40, and with false it becomes
        /// 0.
        /// </summary>
        public void ToggleSelectAll()
        {
            _processProxyPropertyChangeEvent = false;
            try
            {
                foreach (var model in FilteredDataCollection)
                {
                    model.IsChecked = _isEveryEntityChecked;
                }
            }
            finally
            {
                _processProxyPropertyChangeEvent = true;
            }

            CountSelectedRecords = _isEveryEntityChecked
                                       ? FilteredDataCollection.Count
                                       : 0;

            OnSelectedItemsChanged();

            // Inverted directly, so no change notification is raised; Refresh resets the bound
            // list view.
            _isEveryEntityChecked = !_isEveryEntityChecked;
            FilteredDataCollection.Refresh();
        }

        /// <summary>
        /// Virtual so subclasses can change navigation; the default only publishes GoBackMessage.
        /// </summary>
        public virtual void NavigateBack()
        {
            // go back
            _messenger.Publish(new GoBackMessage());
        }

        /// <summary>
        /// Same rebuild as ExecuteFilter, but only the first item of DataCollection becomes a
        /// proxy. The counts therefore end at 1 and 1, or 0 and 0 when nothing matched.
        /// </summary>
        public void ExecuteGetMostCurrentFilter()
        {
            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            Invoke.Async(() =>
            {
                InitDataCollection(false);
                FilteredDataCollection.Clear();

                var first = DataCollection.FirstOrDefault();
                if (first != null)
                {
                    // The proxy is built already checked and no IsChecked change follows attaching
                    // the handler, so the count is set only by the assignments below.
                    var proxy = new FilterProxy(ConvertToViewObject(first), true);
                    proxy.PropertyChanged += ProxyOnPropertyChanged;
                    FilteredDataCollection.Add(proxy);
                }

                CountTotalRecords = FilteredDataCollection.Count;
                CountSelectedRecords = CountTotalRecords;
                OnSelectedItemsChanged();
                
                NotifyOfPropertyChange(() => FilteredDataCollection);

                IsEveryEntityChecked = true;

                _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
            });

        }

        /// <summary>
        /// Shows the content overlay, rebuilds the proxies inside Invoke.Async and hides the
        /// overlay as the delegate's last step.
        /// </summary>
        public void ExecuteFilter()
        {
            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            Invoke.Async(() =>
            {
                InitDataCollection(false);
                FilteredDataCollection.Clear();

                _processProxyPropertyChangeEvent = false;
                try
                {
                    // Proxies are gathered first and added with one AddRange, so the bound view
                    // gets one notification instead of one per record.
                    var temp = new List<FilterProxy>(DataCollection.Count);

                    foreach (var model in DataCollection)
                    {
                        // Proxies start checked, so after a rebuild every result counts as
                        // selected.
                        var proxy = new FilterProxy(ConvertToViewObject(model), true);
                        temp.Add(proxy);
                        proxy.PropertyChanged += ProxyOnPropertyChanged;
                    }
                    FilteredDataCollection.AddRange(temp);
                }
                finally
                {
                    _processProxyPropertyChangeEvent = true;
                }

                // With 25 records both counts become 25; setting IsEveryEntityChecked through the
                // property updates the bound select-all control.
                CountTotalRecords = FilteredDataCollection.Count;
                CountSelectedRecords = CountTotalRecords;
                OnSelectedItemsChanged();

                NotifyOfPropertyChange(() => FilteredDataCollection);

                IsEveryEntityChecked = true;

                _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
            });
        }

        /// <summary>
        /// Like ExecuteFilter, except that the selected preset is first reloaded into the
        /// providers. Manual provider edits made since the preset was chosen are therefore
        /// overwritten before the query runs. With no preset selected it behaves like
        /// ExecuteFilter.
        /// </summary>
        public void ExecuteSpecificFilter()
        {
            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            Invoke.Async(() =>
            {
                if (_selectedUserFilter != null)
                {
                    LoadUserFilter(_selectedUserFilter);
                }
                InitDataCollection(false);
                FilteredDataCollection.Clear();

                _processProxyPropertyChangeEvent = false;
                try
                {
                    var temp = new List<FilterProxy>(DataCollection.Count);

                    foreach (var model in DataCollection)
                    {
                        var proxy = new FilterProxy(ConvertToViewObject(model), true);
                        temp.Add(proxy);
                        proxy.PropertyChanged += ProxyOnPropertyChanged;
                    }
                    FilteredDataCollection.AddRange(temp);
                }
                finally
                {
                    _processProxyPropertyChangeEvent = true;
                }

                CountTotalRecords = FilteredDataCollection.Count;
                CountSelectedRecords = CountTotalRecords;
                OnSelectedItemsChanged();

                NotifyOfPropertyChange(() => FilteredDataCollection);

                IsEveryEntityChecked = true;


                _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
            });
        }

        /// <summary>
        /// Writes the stored bytes into a stream and deserializes them into a settings container,
        /// then copies each section into the matching provider.
        /// </summary>
        public void LoadUserFilter(FilterSetting filter)
        {
            using (var binaryStream = new MemoryStream(filter.FilterObject.Length))
            {
                binaryStream.Write(filter.FilterObject, 0, filter.FilterObject.Length);
                binaryStream.Flush();
                // Write leaves the position at the end; the deserializer reads from the current
                // position, so the stream is rewound to 0 first.
                binaryStream.Seek(0, SeekOrigin.Begin);
                try
                {
                    var settings = Serializer.Deserialize<FilterSettingsContainer>(binaryStream);
                    // After this call no section is null, so the null checks below only guard
                    // against a missing provider.
                    EnsureBackwardCompatibility(settings);

                    var timeRangeModel = _filterProviders.OfType<TimeRangeFilterViewModel>().FirstOrDefault();
                    if (timeRangeModel != null
                        && settings.time_range_settings != null)
                    {
                        timeRangeModel.FromProtoBuf(settings.time_range_settings);
                    }

                    // Reads the same section as TimeRangeFilterViewModel, so a view with both
                    // would load the same time range into each.
                    var datalogTimeRangeModel =
                        _filterProviders.OfType<DatalogTimeRangeFilterViewModel>().FirstOrDefault();
                    if (datalogTimeRangeModel != null
                        && settings.time_range_settings != null)
                    {
                        datalogTimeRangeModel.FromProtoBuf(settings.time_range_settings);

                    }

                    var textSearchModel = _filterProviders.OfType<TextSearchFilterViewModel>().FirstOrDefault();
                    if (textSearchModel != null
                        && settings.text_search_settings != null)
                    {
                        textSearchModel.FromProtoBuf(settings.text_search_settings);
                    }

                    var datalogKeywordModel = _filterProviders.OfType<DatalogKeywordFilterViewModel>().FirstOrDefault();
                    if (datalogKeywordModel != null
                        && settings.text_search_settings != null)
                    {
                        datalogKeywordModel.FromProtoBuf(settings.text_search_settings);
                    }

                    var icmAlarmModel = _filterProviders.OfType<IcmAlarmFilterViewModel>().FirstOrDefault();
                    if (icmAlarmModel != null)
                    {
                        icmAlarmModel.FromProtoBuf(settings.icm_alarm_settings);
                    }
                    var iecEventModel = _filterProviders.OfType<DatalogTypeFilterViewModel>().FirstOrDefault();
                    if (iecEventModel != null )
                    {
                        iecEventModel.FromProtoBuf(settings.datalog_type_settings);
                    }
                    var ssAlarmModel = _filterProviders.OfType<DatalogAlarmFilterViewModel>().FirstOrDefault();
                    if (ssAlarmModel != null )
                    {
                        ssAlarmModel.FromProtoBuf(settings.datallog_alarm_settings);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Unable to load filter settings", ex);
                }
            }

            // Raised whether or not loading succeeded, so views bound to Filter re-read the
            // providers.
            NotifyOfPropertyChange(() => Filter);
        }

        /// <summary>
        /// Presets stored without some sections deserialize with nulls there. Each null is replaced
        /// in place by a default settings object, so every provider receives a value.
        /// </summary>
        private void EnsureBackwardCompatibility(FilterSettingsContainer proto)
        {
            if (proto.text_search_settings == null)
            {
                proto.text_search_settings = new TextSearchSettings();
            }
            if (proto.time_range_settings == null)
            {
                proto.time_range_settings = new TimeRangeSettings();
            }
            if (proto.icm_alarm_settings == null)
            {
                proto.icm_alarm_settings = new IcmAlarmSettings();
            }
            if (proto.datalog_type_settings == null)
            {
                proto.datalog_type_settings = new DatalogTypeSettings();
            }
            if (proto.datallog_alarm_settings == null)
            {
                proto.datallog_alarm_settings = new DatalogAlarmSettings();
            }
        }

        /// <summary>
        /// Only opens the dialog; Accept stores the preset and Cancel discards it.
        /// </summary>
        public void SaveFilter()
        {
            EditViewModel = new SaveFilterDialogViewModel(this);
        }

        /// <summary>
        /// Re-notified from the SelectedUserFilter setter.
        /// </summary>
        public bool CanDeleteFilter
        {
            get { return SelectedUserFilter != null; }
        }

        /// <summary>
        /// The selected preset came from a repository that is already disposed, so it is attached
        /// to the new repository before Delete. Reloading afterwards drops it from UserFilter.
        /// </summary>
        public void DeleteFilter()
        {
            if (SelectedUserFilter != null)
            {
                using (var rep = new DatabaseRepository<FilterSetting>(true, true, true))
                {
                    rep.Attach(SelectedUserFilter);
                    rep.Delete(SelectedUserFilter);
                    rep.SaveChanges();
                }

                ReloadUserFilterSettings();
            }
        }


        #endregion

        /// <summary>
        /// The number is stored in FilterSetting.FilterType and compared in
        /// ReloadUserFilterSettings. Changing a mapping would hide presets already saved under the
        /// old number. Unmapped types throw InvalidOperationException.
        /// </summary>
        private byte GetFilterType()
        {
            if (typeof (TDatabaseObject) == typeof (Incident))
            {
                return 0;
            }

            if (typeof (TDatabaseObject) == typeof (Elronex.AlphaService.Database.Models.DatalogRecord))
            {
                return 1;
            }

            throw new InvalidOperationException("No mapping for type from " + typeof (TDatabaseObject).Name +
                                                " to FilterType available.");
        }

        /// <summary>
        /// Hook called after each change to the selected count (toggle, single checkbox, rebuild);
        /// the default does nothing.
        /// </summary>
        protected virtual void OnSelectedItemsChanged()
        {
        }

        /// <summary>
        /// Wraps one view object together with the checkbox state shown for it in the result list.
        /// </summary>
        public class FilterProxy : PropertyChangedBase
        {
            private readonly TViewObject _proxy;
            private bool _isChecked;

            /// <summary>
            /// Without the flag the proxy starts unchecked.
            /// </summary>
            internal FilterProxy(TViewObject proxyTarget)
            {
                _proxy = proxyTarget;
            }

            internal FilterProxy(TViewObject proxyTarget, bool isChecked)
            {
                _proxy = proxyTarget;
                _isChecked = isChecked;
            }

            public TViewObject Proxy
            {
                get { return _proxy; }
            }

            public bool IsChecked
            {
                get { return _isChecked; }
                set
                {
                    _isChecked = value;
                    NotifyOfPropertyChange(() => IsChecked);
                }
            }
        }


        /// <summary>
        /// Adjusts the count by one per proxy change: checking adds 1 and unchecking subtracts 1,
        /// so with 10 of 25 selected, unchecking one gives 9. The compound assignment already runs
        /// the setter. The second assignment stores the same value again and repeats its
        /// notifications before the hook is called.
        /// </summary>
        private void ProxyOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (_processProxyPropertyChangeEvent)
            {
                var proxyChanged = sender as FilterProxy;

                var current = proxyChanged.IsChecked
                                  ? (CountSelectedRecords += 1)
                                  : (CountSelectedRecords -= 1);

                CountSelectedRecords = current;

                OnSelectedItemsChanged();
            }
        }
    }
}
