/*
 * Connects service-bus messages to database work: the constructor subscribes one handler per
 * message type and reads the database settings. Telemetry state, incident data and incident-alive
 * requests go through one TelemetryDB built on first use and then kept, while replay, log and
 * global-setting requests build a TelemetryDB, LogDB or repository per call. Request handlers
 * answer through the bus with Reply, and the beeper handler answers with Send. The shared
 * ITelemetryIncident holds the current incident, which the close and alive handlers read and which
 * ReadSetting configures. Dispose unsubscribes and then releases the bus.
 */
namespace Elronex.AlphaService.Database
{
    using System;
    using System.Data.Common;
    using System.Linq;

    using Elronex.AlphaService.Database.Messages;
    using Elronex.AlphaService.Telemetry.Messages;
    using Elronex.AlphaService.Telemetry.Messages.Internal;
    using Elronex.Library;
    using Elronex.Library.Extensions;
    using Elronex.Library.Settings;
    using Elronex.ServiceBus;

    using NLog;

    public class Database : IDatabase
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(Database));

        /// <summary>
        /// Not readonly because Dispose passes it by ref to SafeDispose, which a readonly field
        /// outside a constructor does not allow.
        /// </summary>
        private IServiceBus _serviceBus;
        private readonly ISettings _settings;
        private readonly bool _isPrivateIncident;
        private ITelemetryDB _telemetryDb;

        public string ConnectionString { get; set; }

        public string MetaData { get; set; }

        public string Provider { get; set; }

        /// <summary>
        /// All fields are assigned before SetupServiceBus and ReadSetting run, because ReadSetting
        /// writes to _telemetryIncident.
        /// </summary>
        public Database(IServiceBus serviceBus, ISettings settings, Guid localNode, bool isPrivateIncident, ITelemetryIncident telemetryIncident, IDatabaseRepositoryFactory databaseRepositoryFactory)
        {
            _serviceBus = serviceBus;
            _settings = settings;
            _localNode = localNode;
            _isPrivateIncident = isPrivateIncident;
            _telemetryIncident = telemetryIncident;
            _databaseRepositoryFactory = databaseRepositoryFactory;

            SetupServiceBus();
            ReadSetting();
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this Guid.Empty is always
        /// overwritten by the constructor argument.
        /// </summary>
        private readonly Guid _localNode = Guid.Empty;

        private readonly ITelemetryIncident _telemetryIncident;
        private readonly IDatabaseRepositoryFactory _databaseRepositoryFactory;

        /// <summary>
        /// Builds the TelemetryDB on the first call and returns that same instance afterwards, so
        /// state, incident data and alive handlers share it.
        /// </summary>
        public ITelemetryDB CreateTelemetryDb()
        {
            if (_telemetryDb == null)
            {
                _telemetryDb = new TelemetryDB(_localNode, _isPrivateIncident, _telemetryIncident);
            }

            return _telemetryDb;
        }

        /// <summary>
        /// Fills a DatabaseSettings object from the settings store, copies its AliveIncident flag
        /// onto the shared incident, and keeps the connection string, with its program-files
        /// placeholder resolved, and the provider for later information requests.
        /// </summary>
        private void ReadSetting()
        {
            var databaseSettings = new DatabaseSettings();
            _settings.Read(databaseSettings);

            _telemetryIncident.AliveIncident = databaseSettings.AliveIncident;

            ConnectionString = DatabaseSettings.ResolveProgramFilesPathPlaceHolder(databaseSettings.ConnectionString);
            Provider = databaseSettings.Provider;
        }

        /// <summary>
        /// Subscribe returns the bus, so the calls chain; request types pass the handler's return
        /// value to Reply, while message types without a reply call handlers directly.
        /// </summary>
        private void SetupServiceBus()
        {
            Logger.Debug("SetupServiceBus called.");

            _serviceBus.Subscribe<TelemetryState>(HandleTelemetryStateMessage)
                .Subscribe<CommandBaseStationRename>(HandleCommandBaseStationRenameMessage)
                .Subscribe<CommandIncidentClose>(HandleCommandIncidentCloseMessage)
                .Subscribe<TelemetryNodeState>(HandleTelemetryNodeState)
                .Subscribe<TelemetryActivateBeeperRequestIcm>(HandleTelemetryActivateBeeperRequestIcm)
                .Subscribe<DatabaseIncidentData>((args, message) => HandleIncidentData(message))
                .Subscribe<DatabaseIncidentDataAliveRequest>((args, message) => HandleIncidentDataAlive())
                .Subscribe<DatabaseInformationRequest>((args, message) => _serviceBus.Reply(HandleDatabaseInformationRequest()))
                .Subscribe<DatabaseLogAddRequest>((args, message) => _serviceBus.Reply(HandleLogAdd(message)))
                .Subscribe<DatabaseLogGetAllAlphaScoutRequest>((args, message) => _serviceBus.Reply(HandleLogGetAllAlphaScout()))
                .Subscribe<DatabaseReplayGetAllIncidentsRequest>((args, message) => _serviceBus.Reply(HandleReplayGetAllIncidents()));
        }

        /// <summary>
        /// The reply always allows activation; NotificationId and IcmId are echoed so the sender
        /// can match the response to its request.
        /// </summary>
        private void HandleTelemetryActivateBeeperRequestIcm(IMessageArgs args, TelemetryActivateBeeperRequestIcm message)
        {
            var canActivate = true;

            _serviceBus.Send(new TelemetryActivateBeeperResponseIcm
            {
                NotificationId = message.NotificationId,
                IcmId = message.IcmId,
                CanActivate = canActivate
            });
        }

        /// <summary>
        /// Uses a fresh TelemetryDB here rather than the cached one from CreateTelemetryDb.
        /// </summary>
        private DatabaseReplayGetAllIncidentsResponse HandleReplayGetAllIncidents()
        {
            var telemetryDb = new TelemetryDB(_localNode, _isPrivateIncident, _telemetryIncident);
            return telemetryDb.GetAllIncidents();

        }

        /// <summary>
        /// Probes the connection by counting GlobalSetting rows; any exception sets
        /// connection_success false with a fixed message, but succeeded is still set true.
        /// </summary>
        private DatabaseInformationResponse HandleDatabaseInformationRequest()
        {
            var result = new DatabaseInformationResponse();
            using (var repository = new DatabaseRepository<GlobalSetting>())
            {
                try
                {
                    repository.Query().Count();
                    result.connection_success = true;
                }
                catch (Exception)
                {
                    result.connection_success = false;
                    result.error = "Unable to access database";
                }
            }

            // Key lookups on DbConnectionStringBuilder ignore case, so "Data Source=server1;..."
            // yields data_source "server1".
            var connectionStringBuilder = new DbConnectionStringBuilder { ConnectionString = ConnectionString };

            // Provider is matched by lowercase substring, so "System.Data.SqlClient" falls into
            // the MS SQL branch below; a provider matching neither leaves database_type and
            // data_source unset.
            if (Provider.ToLower().Contains("firebird"))
            {
                result.database_type = "Firebird";
                if (connectionStringBuilder.ContainsKey("data source"))
                {
                    result.data_source = (string)connectionStringBuilder["data source"];
                }
            }

            if (Provider.ToLower().Contains("sqlclient"))
            {
                result.database_type = "MS SQL";
                if (connectionStringBuilder.ContainsKey("data source"))
                {
                    result.data_source = (string)connectionStringBuilder["data source"];
                }
            }
            result.succeeded = true;
            return result;
        }

        /// <summary>
        /// The node state may carry no TelemetryState; when present it is saved with the same args,
        /// so the sender id is kept.
        /// </summary>
        private void HandleTelemetryNodeState(IMessageArgs args, TelemetryNodeState state)
        {
            if (state.TelemetryState != null)
            {
                HandleTelemetryStateMessage(args, state.TelemetryState);
            }
        }

        private void HandleTelemetryStateMessage(IMessageArgs args, TelemetryState state)
        {
            // The state is stored under args.Id, the id the bus attached to the message.
            CreateTelemetryDb().SaveState(args.Id, state);
        }
        

        /// <summary>
        /// Closes the current incident only if an IncidentLink joins it as master to the incident
        /// named in the message; with no link the command is ignored.
        /// </summary>
        private void HandleCommandIncidentCloseMessage(IMessageArgs args, CommandIncidentClose message)
        {
            var masterIncidentId = _telemetryIncident.GetCurrentIncident().ID;
            using (var repository = _databaseRepositoryFactory.CreateDatabaseRepository<IncidentLink>())
            {
                var link = repository.FirstOrDefault(r => r.MasterIncidentID.Equals(masterIncidentId) && r.DetailIncidentID.Equals(message.IncidentId.Value));
                if (link == null) return;
            }
            // Reached only after the repository has been disposed, since the lookup block ends
            // first.
            _telemetryIncident.CloseCurrentIncidentOnTimeout(true);
        }

        private void HandleCommandBaseStationRenameMessage(IMessageArgs args, CommandBaseStationRename message)
        {
            using (var dbContext = new DatabaseRepository<GlobalSetting>())
            {
                // Stores the new name in the BaseStationNames category, keyed by the message's
                // device_id.
                dbContext.UpdateValue(GlobalSettingCategory.BaseStationNames, message.device_id, message.name);
            }
        }

        private void HandleIncidentData(DatabaseIncidentData data)
        {
            CreateTelemetryDb().PutIncidentData(data);
        }

        private DatabaseLogGetAllAlphaScoutResponse HandleLogGetAllAlphaScout()
        {
            LogDB logDb = new LogDB();
            return logDb.GetAllLogAlphaScout();
        }

        /// <summary>
        /// Whatever AddLog returns is sent back unchanged by the Reply in SetupServiceBus.
        /// </summary>
        private object HandleLogAdd(DatabaseLogAddRequest message)
        {
            LogDB logDb = new LogDB();
            return logDb.AddLog(message.log);
        }

        /// <summary>
        /// With no current incident it returns without replying, so the requester gets no response.
        /// </summary>
        private void HandleIncidentDataAlive()
        {
            if (!_telemetryIncident.HasCurrentIncident())
            {
                return;
            }

            var currentIncident = _telemetryIncident.GetCurrentIncident();

            var telemetryDb = CreateTelemetryDb();

            var dataGetResponce = telemetryDb.GetIncidentData(currentIncident.ID);

            var response = new DatabaseIncidentDataAliveResponse
            {
                data = dataGetResponce.data
            };

            _serviceBus.Reply(response);
        }

        /// <summary>
        /// Unsubscribes first so no handler runs on a bus that is being disposed.
        /// </summary>
        public void Dispose()
        {
            if (_serviceBus != null)
            {
                _serviceBus.UnSubscribe();
            }
            TypeExtensions.SafeDispose(ref _serviceBus);
        }
    }
}
