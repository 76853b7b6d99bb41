/*
 * Edits the details of a telemetry incident, such as its numbers, alarm keywords, section, address
 * and comments, and shows how long it has run. A one-shot timer loads the current incident from
 * the local incident database. When there is no current incident and the incident is not private,
 * it asks over the service bus instead. LoadIncidentData is a second way in, for a given incident.
 * Accept adds new keywords, sections and zip/city pairs to the combobox content repositories,
 * inserts or updates the Incident with its IncidentData, sends a DatabaseIncidentData message over
 * the service bus, and then cancels the edit shell. The shared _incidentID decides whether Accept
 * inserts or updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Annotations;
using Elronex.AlphaControl.Domain.Repositories;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Services.Validation;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Messages;
using Elronex.AlphaService.Messages.Helper;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.ServiceBus;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
  /// <summary>
  /// Exported to MEF under its own type, so the container builds it through the constructor marked
  /// ImportingConstructor.
  /// </summary>
  [Export(typeof(TelemetryIncidentDataViewModel))]
  internal class TelemetryIncidentDataViewModel : ViewModelBase, IEditChild, IDisposable, IDataErrorInfo
  {
    private readonly IServiceLocator _serviceLocator;
    private readonly ITelemetryService _telemetryService;
    [CanBeNull]
    private readonly IValidationHelper _validation;

    /// <summary>
    /// Resolved from the service locator on each access, so Subscribe and Unsubscribe each use
    /// whatever aggregator the locator returns at that moment.
    /// </summary>
    private IEventAggregator Messenger 
    { 
        get 
        { 
            return _serviceLocator.Resolve<IEventAggregator>();
        } 
    }

    private string _incidentNumber = string.Empty;
    private string _commandCenterNumber = string.Empty;
    private string _alarmKeywords = string.Empty;
    /// <summary>
    /// Choice lists for the comboboxes, replaced as a whole by InitializeComboBoxContent; Accept
    /// also compares new entries against them.
    /// </summary>
    private IObservableCollection<string> _alarmKeywordList = new BindableCollection<string>();
    private IObservableCollection<string> _sections = new BindableCollection<string>();
    /// <summary>
    /// Starts visible so the overlay shows while the first load runs; GetData hides it when it
    /// finishes.
    /// </summary>
    private bool _isInfoOverlayVisible = true;
    
    /// <summary>
    /// With executeDataTimer false, no data is loaded automatically, and the caller is expected to
    /// use LoadIncidentData instead.
    /// </summary>
    [ImportingConstructor]
    public TelemetryIncidentDataViewModel(IServiceLocator serviceLocator, IEditShell shell, ITelemetryService telemetryService, bool executeDataTimer = true)
    {
        _serviceLocator = serviceLocator;
        _telemetryService = telemetryService;

        this.EditShell = shell;
        // Subscribes this instance to the aggregator; Dispose removes the subscription again.
        this.Messenger.Subscribe(this);
        
        if (executeDataTimer)
        {
            // Due after 100 ms with an infinite period, so GetData runs exactly once, on a
            // thread-pool thread rather than the UI thread.
            _timer = new Timer(GetData, null, 100, Timeout.Infinite);
        }
    }

    private string _zipCode = string.Empty, _location = string.Empty, address = string.Empty, _addressName = string.Empty;
    /// <summary>
    /// Each pair holds a zip code as Key and a city as Value, as built by
    /// InitializeComboBoxContent.
    /// </summary>
    private IObservableCollection<KeyValuePair<string, string>> _zipCityList = new BindableCollection<KeyValuePair<string, string>>();

    public IObservableCollection<KeyValuePair<string, string>> ZipCityList
    {
        get { return _zipCityList; }
        set
        {
            _zipCityList = value;
            NotifyOfPropertyChange(() => ZipCityList);
        }
    }
    
    public string ZipCode
    {
        get { return _zipCode; }
        set
        {
            _zipCode = value;
            NotifyOfPropertyChange(() => ZipCode);
        }
    }
    
    public string Location
    {
        get { return _location; }
        set
        {
            _location = value;
            NotifyOfPropertyChange(() => Location);
        }
    }
    
    public string Address
    {
        get { return address; }
        set
        {
            address = value;
            NotifyOfPropertyChange(() => Address);
        }
    }
    
    public string AddressName
    {
        get { return _addressName; }
        set
        {
            _addressName = value;
            NotifyOfPropertyChange(() => AddressName);
        }
    }
    
    #region Interface IEditChild

    public IEditShell EditShell { get; set; }

    #endregion

    #region IDataErrorInfo members

    /// <summary>
    /// Runs every validation rule and returns the combined errors when a validation helper is set;
    /// with no helper it returns an empty string, which makes CanAccept true.
    /// </summary>
    public string Error
    {
        get
        {
            if (_validation != null)
            {
                _validation.Validate();
                return _validation.GetErrorsAsString();
            }
            return String.Empty;
        }
    }

    /// <summary>
    /// Raises CanAccept before validating the one column, so every per-field error query from a
    /// binding also makes the view re-read whether Accept is allowed.
    /// </summary>
    public string this[string columnName]
    {
        get
        {
            if (_validation != null)
            {
                NotifyOfPropertyChange(() => CanAccept);

                _validation.Validate(columnName);

                return _validation.GetErrorsAsString(columnName);
            }
            return String.Empty;
        }
    }
    
    #endregion

    /// <summary>
    /// Remains DateTime.MinValue until a load sets it; Length uses that value to show an empty
    /// string.
    /// </summary>
    private DateTime _incidentStart;
    
    public DateTime IncidentStart
    {
        get { return _incidentStart; }
        private set
        {
            if (value != _incidentStart)
            {
                _incidentStart = value;
                NotifyOfPropertyChange(() => IncidentStart);
            }
        }
    }

    /// <summary>
    /// DateTime.MinValue means the incident has not ended; it is written to the database through
    /// ToNullableDateTime.
    /// </summary>
    private DateTime _incidentEnd;
    
    /// <summary>
    /// Null means no Incident record is known yet, so Accept inserts one and stores its ID here;
    /// once set, Accept updates that record instead.
    /// </summary>
    private Guid? _incidentID;

    /// <summary>
    /// Zero ticks means no end is known, so Length measures from the start up to now.
    /// </summary>
    private TimeSpan _length;
    /// <summary>
    /// Shows the duration as resource-formatted parts, using a singular or plural unit word per
    /// part. Example: a span of 1 day, 2 hours and 1 minute gives "1 {Day} 2 {Hours} 1 {Minute}". A
    /// span of 3 hours and 45 minutes has no day part and gives "3 {Hours} 45 {Minutes}".
    /// </summary>
    public string Length
    {
        get
        {
            if (_incidentStart == DateTime.MinValue)
            {
                return string.Empty;
            }
            
            // A running incident (no stored length) is measured against the current clock, so the
            // value grows each time Length is re-read.
            var span = _length.Ticks == 0 ? DateTime.Now - _incidentStart : _length;
            
            string days = span.Days == 1 ? Resources.TelemetryIncidentDataDay : Resources.TelemetryIncidentDataDays;
            string hours = span.Hours == 1 ? Resources.TelemetryIncidentDataHour : Resources.TelemetryIncidentDataHours;
            string minutes = span.Minutes == 1 ? Resources.TelemetryIncidentDataMinute : Resources.TelemetryIncidentDataMinutes;
            
            // Hours and Minutes are the components left after whole days, so they stay within 0–23
            // and 0–59.
            if (span.Days > 0)
            {
                return string.Format("{0} {1} {2} {3} {4} {5}", span.Days, days, span.Hours, hours, span.Minutes, minutes);
            }
            return string.Format("{0} {1} {2} {3}", span.Hours, hours, span.Minutes, minutes);
        }
    }
    
    public string IncidentNumber
    {
        get { return _incidentNumber; }
        set
        {
            if (value != _incidentNumber)
            {
                _incidentNumber = value;
                NotifyOfPropertyChange(() => IncidentNumber);
            }
        }
    }

    public string CommandCenterNumber
    {
        get { return _commandCenterNumber; }
        set
        {
            if (value != _commandCenterNumber)
            {
                _commandCenterNumber = value;
                NotifyOfPropertyChange(() => CommandCenterNumber);
            }
        }
    }

    private string _section;

    public string AlarmKeywords
    {
        get { return _alarmKeywords; }
        set
        {
            if (value != _alarmKeywords)
            {
                _alarmKeywords = value;
                NotifyOfPropertyChange(() => AlarmKeywords);
            }
        }
    }

    public IObservableCollection<string> AlarmKeywordList
    {
        get { return _alarmKeywordList; }
        private set
        {
            _alarmKeywordList = value;
            NotifyOfPropertyChange(() => AlarmKeywordList);
        }
    }

    public IObservableCollection<string> IncidentSections
    {
        get { return _sections; }
        private set
        {
            _sections = value;
            NotifyOfPropertyChange(() => IncidentSections);
        }
    }

    public string IncidentSection
    {
        get { return _section; }
        set
        {
            if (value != _section)
            {
                _section = value;
                NotifyOfPropertyChange(() => IncidentSection);
            }
        }
    }

    private string _comments;
    
    public string Comments
    {
        get { return _comments; }
        set
        {
            if (value != _comments)
            {
                _comments = value;
                NotifyOfPropertyChange(() => Comments);
            }
        }
    }

    /// <summary>
    /// Re-evaluates Error on each read, so each read runs the full validation whenever a helper is
    /// present.
    /// </summary>
    public bool CanAccept
    {
        get { return String.IsNullOrEmpty(Error); }
    }

    public bool IsInfoOverlayVisible
    {
        get
        {
            return _isInfoOverlayVisible;
        }
        set
        {
            if (value != _isInfoOverlayVisible)
            {
                _isInfoOverlayVisible = value;
                NotifyOfPropertyChange(() => IsInfoOverlayVisible);
            }
        }
    }

    /// <summary>
    /// Null when the constructor was told not to start the data timer.
    /// </summary>
    private readonly Timer _timer;

    /// <summary>
    /// Unsubscribes only on the first dispose. It also clears the shell and disposes the timer, so
    /// a GetData call that has not yet fired will not start.
    /// </summary>
    public override void Dispose(bool disposing, bool disposed)
    {
        if (!disposed)
        {
            this.Messenger.Unsubscribe(this);
        }

        this.EditShell = null;

        if (_timer != null)
        {
            _timer.Dispose();
        }

        base.Dispose(disposing, disposed);
    }

    #region TelemetryEditChildViewModel methods

    /// <summary>
    /// Leaves the editor without saving, by cancelling the edit shell.
    /// </summary>
    public void NavigateBack()
    {
        EditShell.Cancel();
    }

    /// <summary>
    /// Writes in order: combobox content first, then the Incident record and its data, then the bus
    /// message. The message needs the _incidentID that the database step assigns. The finally block
    /// closes the editor even when a step throws, and the exception still propagates.
    /// </summary>
    public void Accept()
    {
        try
        {
            DatabaseIncidentData data;
            
            using (var comboboxContentDb = IoC.Get<IComboBoxContentRepository>())
            {
                if (AlarmKeywords != null)
                {
                    // Keywords are split on ';' only when the text holds a separator. Each part
                    // whose trimmed text matches no listed keyword, ignoring case, is inserted.
                    // Example: "Fire;Smoke" with "fire" already listed inserts only "Smoke".
                    if (AlarmKeywords.Any(c => c == ';'))
                    {
                        var newKeywords = AlarmKeywords.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                            .Where(a => AlarmKeywordList.Any(x => a.Trim().Equals(x, StringComparison.OrdinalIgnoreCase)) == false);

                        foreach (var keyword in newKeywords)
                        {
                            comboboxContentDb.IncidentAlarmKeywords.Insert(keyword, 1);
                        }
                    }
                }

                if (IncidentSection != null)
                {
                    // A section is added only when its trimmed text differs, ignoring case, from
                    // every listed section.
                    if (IncidentSections.Any(s => IncidentSection.Trim().Equals(s, StringComparison.OrdinalIgnoreCase)) == false)
                    {
                        comboboxContentDb.IncidentSections.Insert(IncidentSection.Trim(), 1);
                    }
                }

                // A zip/city pair is stored only when both parts are non-blank.
                if (Location.Trim().Length > 0 && ZipCode.Trim().Length > 0)
                {
                    var zc = ZipCode + ";" + Location;

                    // Compares "zip;city" against each listed pair joined the same way, ignoring
                    // case. Example: "Z1;Town" matches the pair ("Z1", "town"), so nothing is
                    // inserted.
                    if (ZipCityList.Any(x => zc.Equals(x.Key + ";" + x.Value, System.StringComparison.OrdinalIgnoreCase)) == false)
                    {
                        comboboxContentDb.ZipCitys.Insert(ZipCode.Trim(), Location.Trim(), 0);
                    }
                }
            }
            
            using (var a2ServiceDb = new DatabaseRepository<Elronex.AlphaService.Database.Incident>(true, true, true))
            {
                Elronex.AlphaService.Database.Incident incident;

                // First save of an incident: its start time becomes both StartedAt and TimeStamp,
                // and it is marked private according to the telemetry service.
                if (_incidentID == null)
                {
                    incident = new Elronex.AlphaService.Database.Incident();
                    incident.StartedAt = incident.TimeStamp = this._incidentStart;
                    incident.Private = _telemetryService.IsPrivateIncident;
                    incident.CreatedBy = Computer.UniqueIdOfComputer().ToString();

                    a2ServiceDb.Insert(incident);

                    // The ID is read back from the inserted entity; IncidentData and the outgoing
                    // message both rely on it.
                    _incidentID = incident.ID;
                }
                else
                {
                    // Later saves reload the stored record by its ID and refresh only its
                    // TimeStamp here; the other fields are set below.
                    incident = a2ServiceDb.FirstOrDefault(x => x.ID == _incidentID.Value);
                    incident.TimeStamp = DateTime.Now;

                    a2ServiceDb.Update(incident);
                }

                // Existing details are overwritten field by field. Date, Exposure, FDID, State and
                // Station are cleared on every save from this editor.
                if (incident.IncidentData != null)
                {
                    incident.IncidentData.TimeStamp = DateTime.Now;
                    incident.IncidentData.IncidentNumber = IncidentNumber;
                    incident.IncidentData.CommandCenterNumber = CommandCenterNumber.ToNullableString();
                    incident.IncidentData.Section = IncidentSection.ToNullableString();
                    incident.IncidentData.AlarmKeywords = AlarmKeywords.ToNullableString();
                    incident.IncidentData.Comments = Comments.ToNullableString();
                    incident.IncidentData.ZipCode = ZipCode;
                    incident.IncidentData.Location = Location;
                    incident.IncidentData.AddressName = AddressName;
                    incident.IncidentData.Address = Address;
                    incident.IncidentData.Date = null;
                    incident.IncidentData.Exposure = null;
                    incident.IncidentData.FDID = null;
                    incident.IncidentData.State = null;
                    incident.IncidentData.Station = null;
                }
                else
                {
                    // New details share the incident's ID, which ties the IncidentData row to its
                    // Incident.
                    incident.IncidentData = new Elronex.AlphaService.Database.IncidentData()
                    {
                        ID = _incidentID.Value, 
                        TimeStamp = DateTime.Now, 
                        IncidentNumber = IncidentNumber,
                        CommandCenterNumber = CommandCenterNumber.ToNullableString(), 
                        Section = IncidentSection.ToNullableString(),
                        AlarmKeywords = AlarmKeywords.ToNullableString(), 
                        Comments = Comments.ToNullableString(),
                        ZipCode = ZipCode,
                        Location = Location,
                        AddressName = AddressName,
                        Address = Address,
                        Date = null,
                        Exposure = null,
                        FDID = null,
                        State = null,
                        Station = null
                    };
                }
                
                // Set after the details, so an incident with no known end keeps a null EndedAt on
                // every save.
                incident.EndedAt = _incidentEnd.ToNullableDateTime();

                // All changes to the incident and its details are persisted by this single call.
                a2ServiceDb.SaveChanges();
            }
            
            // Converts each field with ToProtoBuf for the outgoing message, using the incident ID
            // that was just stored.
            data = new DatabaseIncidentData()
            {
                start = IncidentStart.ToProtoBuf(),
                end = _incidentEnd.ToProtoBuf(),
                id = _incidentID.Value.ToString(),
                incident_number = IncidentNumber.ToProtoBuf(),
                command_center_number = CommandCenterNumber.ToProtoBuf(),
                section = IncidentSection.ToProtoBuf(),
                alarm_keywords = AlarmKeywords.ToProtoBuf(),
                zipcode = ZipCode.ToProtoBuf(),
                location = Location.ToProtoBuf(),
                address_name = AddressName.ToProtoBuf(),
                address = Address.ToProtoBuf(),
                comments = Comments.ToProtoBuf()
            };

            // Each send opens a new bus with a fresh GUID name on the personal network's queue,
            // and disposes it right after sending.
            using (var serviceBus = new Elronex.ServiceBus.ServiceBus(Guid.NewGuid().ToString(), A2.Core.AlphaPersonalNetwork.AlphaPersonalNetworkService.Instance.ServiceBusMessageQueueName))
            {
                Logger.Info("Sending message = {0}", data);
                serviceBus.Message.Send(data);
            }
        }
        finally
        {
            // Runs whether the save succeeded or not, so the editor always closes.
            EditShell.Cancel();
        }
    }

    private void InitializeValidation()
    {
        
    }

    /// <summary>
    /// Ignores a null incident or one with an empty ID. Otherwise it loads the stored values, then
    /// sets _incidentID so that a later Accept updates this record instead of inserting a new one.
    /// </summary>
    public void LoadIncidentData(Elronex.AlphaService.Database.Incident incident)
    {
        if (incident == null || incident.ID == Guid.Empty)
        {
            return;
        }

        LoadIncidentFromDbById(incident.ID);
        _incidentID = incident.ID;

        InitializeComboBoxContent();
        InitializeValidation();
    }

    #endregion

    #region GetData dispatcher to populate list items

    /// <summary>
    /// Runs once from the timer. It fills the fields from one of three sources: the current
    /// incident in the database, a fresh start time for a private incident, or an alive request
    /// over the service bus. It then loads the choice lists, hides the overlay and re-announces the
    /// main text fields.
    /// </summary>
    private void GetData(object state)
    {
        var incidentDataLookUp = _serviceLocator.Resolve<ITelemetryIncident>();

        // Overwrites any earlier ID with the current incident's ID, or with null when there is
        // none.
        _incidentID = incidentDataLookUp.HasCurrentIncident() == false ? (Guid?)null : incidentDataLookUp.GetCurrentIncident().ID;

        if (_incidentID != null)
        {
            LoadIncidentFromDbById(_incidentID.Value);
        }
        else if(_telemetryService != null && _telemetryService.IsPrivateIncident)
        {
            // A private incident is never requested over the bus; its duration counts from now.
            IncidentStart = DateTime.Now;
        }
        else
        {
            // Keeps the overlay shown during the blocking bus request, which can take up to five
            // seconds.
            IsInfoOverlayVisible = true;

            using (var serviceBus = new Elronex.ServiceBus.ServiceBus(Guid.NewGuid().ToString(), A2.Core.AlphaPersonalNetwork.AlphaPersonalNetworkService.Instance.ServiceBusMessageQueueName))
            {
                var request = new DatabaseIncidentDataAliveRequest();

                Logger.Info("Sending message = {0}", request);

                BlockingWaitResult<DatabaseIncidentDataAliveResponse> result;
                // Waits up to five seconds for the matching response; result is read only after
                // this chain returns.
                serviceBus.Message.Await<DatabaseIncidentDataAliveResponse>(TimeSpan.FromSeconds(5)).Blocking(out result).Send(request);

                // The address fields are not part of this response, so they keep their current
                // values.
                if (result.Succeeded == true)
                {
                    AlarmKeywords = result.Response.data.alarm_keywords;
                    CommandCenterNumber = result.Response.data.command_center_number;
                    Comments = result.Response.data.comments;
                    IncidentStart = result.Response.data.IncidentStart;
                    _incidentEnd = result.Response.data.IncidentEnd;
                    IncidentNumber = result.Response.data.incident_number;
                    IncidentSection = result.Response.data.section;

                    // A length is copied from the response only when an end time came with it;
                    // otherwise Length counts from the start time.
                    if (_incidentEnd != DateTime.MinValue)
                    {
                        _length = result.Response.data.Length;
                        NotifyOfPropertyChange(() => Length);
                    }
                }
                else
                {
					// When no response arrives, the incident is treated as starting now.
					IncidentStart = DateTime.Now;
                    NotifyOfPropertyChange(() => Length);
                }
            }
        }
        
        // Runs on every path, so the choice lists are fresh whichever source supplied the data.
        InitializeComboBoxContent();

        IsInfoOverlayVisible = false;

        InitializeValidation();

        // Raised again because the setters above notify only when a value changes, and the view
        // may not yet have read these fields.
        NotifyOfPropertyChange(() => AlarmKeywords);
        NotifyOfPropertyChange(() => IncidentSection);
        NotifyOfPropertyChange(() => IncidentNumber);
        NotifyOfPropertyChange(() => CommandCenterNumber);
    }

    /// <summary>
    /// Replaces each whole collection instead of filling it, so the property setters notify the
    /// view. The repository is disposed once it has been read.
    /// </summary>
    private void InitializeComboBoxContent()
    {
        using (var contentRepository = IoC.Get<IComboBoxContentRepository>())
        {
            AlarmKeywordList = new BindableCollection<string>(contentRepository.IncidentAlarmKeywords.GetAll());
            IncidentSections = new BindableCollection<string>(contentRepository.IncidentSections.GetAll());
            // Each ZipCitys entry's first item becomes the zip code (Key) and its second item the
            // city (Value).
            ZipCityList = new BindableCollection<KeyValuePair<string, string>>(contentRepository.ZipCitys.GetAll().Select(item => new KeyValuePair<string, string>(item.Item1, item.Item2)));
        }
    }

    /// <summary>
    /// Copies the stored incident into the fields. A missing record changes nothing. A record
    /// without details sets only the start and end times.
    /// </summary>
    private void LoadIncidentFromDbById(Guid recordId)
    {
        using (var incidentAccessor = new DatabaseRepository<Elronex.AlphaService.Database.Incident>(true, true, true))
        {
            var incident = incidentAccessor.FirstOrDefault(x => x.ID == recordId);

            if (incident?.IncidentData != null)
            {
                AlarmKeywords = incident.IncidentData.AlarmKeywords;
                CommandCenterNumber = incident.IncidentData.CommandCenterNumber;
                Comments = incident.IncidentData.Comments;
                IncidentStart = incident.StartedAt;
                _incidentEnd = incident.EndedAt ?? DateTime.MinValue;
                IncidentNumber = incident.IncidentData.IncidentNumber;
                IncidentSection = incident.IncidentData.Section;
                ZipCode = incident.IncidentData.ZipCode;
                Location = incident.IncidentData.Location;
                AddressName = incident.IncidentData.AddressName;
                Address = incident.IncidentData.Address;

                // Only an ended incident gets a fixed length. Example: a start at 08:00 and an end
                // at 10:30 give 2 h 30 min. Otherwise _length is left as it was.
                if (_incidentEnd != DateTime.MinValue)
                {
                    _length = _incidentEnd - IncidentStart;
                }

                NotifyOfPropertyChange(() => Length);
            }
            else if(incident != null)
            {
                // A record without details still supplies its times, so Length can be shown.
                IncidentStart = incident.StartedAt;
                _incidentEnd = incident.EndedAt ?? DateTime.MinValue;

                if (_incidentEnd != DateTime.MinValue)
                {
                    _length = _incidentEnd - IncidentStart;
                }

                NotifyOfPropertyChange(() => Length);
            }
        }
    }

    #endregion
    }
}
