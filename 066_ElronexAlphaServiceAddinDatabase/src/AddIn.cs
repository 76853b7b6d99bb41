/*
 * Adds database support to the host through the service locator. Initialize registers a repository
 * factory, telemetry settings read through that factory, and a telemetry incident service. Start
 * closes open incidents and builds one DatabaseManager, which Dispose releases. Start resolves
 * ITelemetryIncident, so Initialize must run before it.
 */
using System;
using NLog;

using Elronex.AlphaService.Contracts.Attributes;
using Elronex.AlphaService.Contracts.Interfaces;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;

using Elronex.Library;

namespace Elronex.AlphaService.Addin.Database
{
    [AddinExport]
    [AddinSort(0)]
    public class AddIn : IAddin, IDisposable
    {
        private DatabaseManager manager;
        private ITelemetrySettings _telemetrySettings;
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(AddIn));

        public void Dispose()
        {
            if (manager != null)
            {
                manager.Dispose();
                manager = null;
            }
        }

        public void Initialize()
        {
            Logger.Info("Database Addin Initialize");

            ServiceLocator.Instance.Add<IDatabaseRepositoryFactory, DatabaseRepositoryFactory>();
            // Resolves the factory registered on the line above, so these two lines must stay in
            // this order; the ?? keeps the first settings object if Initialize runs again.
            ServiceLocator.Instance.Add(_telemetrySettings ?? (_telemetrySettings = new TelemetrySettingsFromDB(ServiceLocator.Instance.Resolve<IDatabaseRepositoryFactory>())));
            ServiceLocator.Instance.Add<ITelemetryIncident>(new TelemetryIncident(Computer.UniqueIdOfComputer(), false, new RepositoryIncidentFactory()));
        }

        public void Start()
        {
            Logger.Info("Database Addin Start");

            ServiceLocator.Instance.Resolve<ITelemetryIncident>().CloseAllOpenIncidents();

            // Guards against a repeated Start creating a second manager and leaking the first.
            if (manager == null)
            {
                manager = new DatabaseManager(ServiceLocator.Instance, new DatabaseManagerServicesFactory());
            }
        }
    }
}
