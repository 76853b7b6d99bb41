/*
 * Tracks the incident that is currently running, and opens, refreshes and closes incident rows
 * through repositories made by a factory. The running incident is the most recently stamped open
 * row from the last AliveIncident minutes, limited in private mode to private rows created by this
 * computer. It is cached for one minute, and on a cache miss it is looked up again; a new row is
 * created when nothing is running. An incident is closed on request, after a minute without new
 * IncidentProtoBuf data, or together with every other open incident at once. Incidents that never
 * got data and are older than AliveIncident minutes are deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.AlphaService.Database
{
    public class TelemetryIncident : ITelemetryIncident
    {
        // Static - - - - - - - - - - - - - - - - - - - - - - - - - 

        private static readonly Logger Logger = NLogManager.GetLogger(typeof(TelemetryIncident));

        // Variable - - - - - - - - - - - - - - - - - - - - - - - - -

        private readonly Guid _localNode;
        /// <summary>
        /// When true, only private incidents created by this computer count as running, and new
        /// incidents are marked private.
        /// </summary>
        private readonly bool _isPrivateIncident;
        /// <summary>
        /// Guards the cached incident and the lazily created repository. Monitor locks are
        /// reentrant, so methods that already hold the lock can still go through CurrentIncident
        /// and CloseIncident.
        /// </summary>
        private readonly object _lockObj = new object();
        private readonly IRepositoryIncidentFactory _repositoryIncidentFactory;

        private IRepositoryIncident _incidentRepository;
        private Incident _incidentBuffer;
        private DateTime _incidentBufferSetAt;
        private DateTime _incidentRefreshedAt;
        private DateTime _incidentTimeoutCheckedAt = DateTime.MinValue;

        /// <summary>
        /// Measured in minutes. An open incident stamped longer ago than this no longer counts as
        /// running, and an incident with no protobufs that is older than this is deleted. Example:
        /// with the default of 15 at 10:20, the cutoff is 10:05.
        /// </summary>
        public int AliveIncident { get; set; } = 15;

        private const int IncidentTimeoutInMilliseconds = 60*1000; // 1 Minute
        private const int IncidentBufferTimeoutInMilliSeconds = 60 * 1000; // 1 Minute

        /// <summary>
        /// Cache of the running incident. The getter drops it once it has been held longer than
        /// IncidentBufferTimeoutInMilliSeconds, so callers read the database again at least once a
        /// minute.
        /// </summary>
        private Incident CurrentIncident
        {
            get
            {
                lock (_lockObj)
                {
                    if (_incidentBufferSetAt.IsOlderThan(IncidentBufferTimeoutInMilliSeconds))
                        _incidentBuffer = null;

                    return _incidentBuffer;
                }
            }
            set
            {
                lock (_lockObj)
                {
                    _incidentBuffer = value;
                    _incidentBufferSetAt = _incidentBuffer == null ? DateTime.MinValue : DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Created once on first use and then shared by the lookups and timestamp calls, separate
        /// from the short-lived repositories that the close methods open.
        /// </summary>
        private IRepositoryIncident IncidentRepository
        {
            get
            {
                lock (_lockObj)
                {
                    if (_incidentRepository == null)
                        _incidentRepository = _repositoryIncidentFactory.Create(readOnly: true, autoDetectChanges: true, reuseRepositories: false);

                    return _incidentRepository;
                }
            }
        }

        public TelemetryIncident(Guid localNode, bool isPrivateIncident, IRepositoryIncidentFactory repositoryIncidentFactory)
        {
            _isPrivateIncident = isPrivateIncident;
            _localNode = localNode;
            _repositoryIncidentFactory = repositoryIncidentFactory;
        }

        // Functions - - - - - - - - - - - - - - - - - - - - - - - - 

        public bool HasCurrentIncident()
        {
            lock (_lockObj)
            {
                // On a cache miss this queries the database, and GetRunningIncident refills the
                // cache as a side effect.
                if (CurrentIncident == null)
                    return GetRunningIncident(IncidentRepository) != null;

                // This line is only reached with a cached incident, so it returns true.
                return CurrentIncident != null;
            }
        }

        public Incident GetCurrentIncident()
        {
            lock (_lockObj)
            {
                if (CurrentIncident == null)
                {
                    var result = GetRunningIncident(IncidentRepository);
                    if (result == null)
                    {
                        Logger.Trace("No running incident found.");
                        Logger.Trace("Delete previous created empty incidents.");

                        // Old empty incidents are deleted first. A query error in
                        // GetRunningIncident also yields null and leads here, so a new incident is
                        // inserted either way while the lock is held.
                        DeleteOldEmptyIncidents();
                        result = CreateNewIncident(IncidentRepository);
                    }

                    return result;
                }

                return CurrentIncident;
            }
        }

        /// <summary>
        /// Tries up to five times, but retries only when the exception message starts with "lock
        /// conflict" or "deadlock". Any other error logs each nested message and stops. Example:
        /// two lock conflicts followed by a success make three calls. Five conflicts in a row end
        /// the loop without any exception reaching the caller.
        /// </summary>
        public void RefreshIncidentTimestamp(Guid incidentId)
        {
            for (int i = 0; i < 5; i++) // Maximal 5 try
            {
                try
                {
                    IncidentRepository.RefreshIncidentTimeStamp(incidentId);
                    break;
                }
                catch (Exception x)
                {
                    if (x.Message.StartsWith("lock conflict") ||
                        x.Message.StartsWith("deadlock"))
                    {
                        Logger.Debug("Lock conflict occurred, try again {0}.", i + 1);
                        continue;
                    }

                    while (x != null)
                    {
                        Logger.Debug("GetCurrentIncidentError2 - {0}. Timestamp written by other process.", x.Message);
                        x = x.InnerException;
                    }
                    break;
                }
            }
        }

        public void CloseCurrentIncidentOnTimeout()
        {
            CloseCurrentIncidentOnTimeout(false);
        }

        public void CloseCurrentIncidentOnTimeout(bool forceClosing)
        {
            // Unless forced, the check runs at most once per IncidentTimeoutInMilliseconds.
            if (!forceClosing &&
                !_incidentTimeoutCheckedAt.IsOlderThan(IncidentTimeoutInMilliseconds))
            {
                return;
            }

            // If nothing is running, this creates a new incident. That incident has no protobufs
            // yet, so the query below does not close it.
            var currentIncident = GetCurrentIncident();

            DateTime timeOut = DateTime.Now.AddMilliseconds(-1 * IncidentTimeoutInMilliseconds);
            using (IRepositoryIncident db = _repositoryIncidentFactory.Create(readOnly: true, autoDetectChanges: true, reuseRepositories: true))
            {
                // Closes the incident only when it has data and its newest protobuf is older than
                // timeOut. Example: last protobuf at 10:00:00 and now 10:01:30 give a timeOut of
                // 10:00:30, so the incident is closed with EndedAt set to now.
                Incident ev = db.Query().FirstOrDefault(item => item.ID.Equals(currentIncident.ID) && item.IncidentProtoBufs.Any() && item.IncidentProtoBufs.Max(i => i.TimeStamp) < timeOut);
                if (ev != null)
                    CloseIncident(db, ev.ID, DateTime.Now);
            }

            // Set only after a run that did not throw, so an exception lets the next call try
            // again at once.
            _incidentTimeoutCheckedAt = DateTime.Now;
        }

        public void CloseCurrentIncident()
        {
            CloseCurrentIncident(null);
        }

        public void CloseCurrentIncident(DateTime? endedAt)
        {
            using (IRepositoryIncident db = _repositoryIncidentFactory.Create(readOnly: true, autoDetectChanges: true, reuseRepositories: true))
            {
                // The lookup goes through the shared repository and also refreshes the cache.
                // Nothing happens when no incident is running.
                Incident ev = GetRunningIncident(IncidentRepository);
                if (ev != null)
                    CloseIncident(db, ev.ID, endedAt);
            }
        }

        public void CloseIncident(Guid id)
        {
            CloseIncident(id, null);
        }

        /// <summary>
        /// Does nothing for an unknown id; an incident that is already closed only produces a
        /// warning.
        /// </summary>
        public void CloseIncident(Guid id, DateTime? endedAt)
        {
            using (IRepositoryIncident db = _repositoryIncidentFactory.Create(readOnly: true, autoDetectChanges: true, reuseRepositories: true))
            {
                Incident ev = db.Query().FirstOrDefault(item => item.ID.Equals(id));
                if (ev != null)
                    CloseIncident(db, ev.ID, endedAt);
            }
        }

        public void CloseAllOpenIncidents()
        {
            // Deleting and closing share one TransactionScope. On any exception the error is
            // logged and Complete is skipped, so disposing the scope rolls back both steps.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    using (IRepositoryIncident db = _repositoryIncidentFactory.Create(readOnly: true, autoDetectChanges: true, reuseRepositories: false))
                    {
                        DeleteOldEmptyIncidents(db);
                        CloseOpenIncidents(db);
                        db.SaveChanges();
                    }

                    scope.Complete();
                }
                catch (Exception x)
                {
                    Logger.ErrorException("Exception while closing incidents on startup: " + x.Message, x);
                }
            }
        }

        private void CloseOpenIncidents(IRepositoryIncident db)
        {
            // Open incidents without protobufs are skipped here; the caller has already deleted
            // those older than AliveIncident.
            foreach (Incident model in db.Query().Where(item => item.EndedAt.Equals(null) && item.IncidentProtoBufs.Any()).ToList())
            {
                // EndedAt becomes the newest protobuf TimeStamp, read through the shared
                // repository, instead of the current time.
                model.EndedAt = IncidentRepository.GetMostCurrentIncidentTimeStamp(model.ID);
                db.Update(model);

                Logger.Debug("Incident automatically marked as closed on startup. Incident = {0}, EndedAt = {1}", model.ID, model.EndedAt);
            }
        }

        private void DeleteOldEmptyIncidents()
        {
            // Runs in its own transaction. Errors are logged and swallowed, so GetCurrentIncident
            // still goes on to create a new incident.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    using (IRepositoryIncident db = _repositoryIncidentFactory.Create(readOnly: true, autoDetectChanges: true, reuseRepositories: false))
                    {
                        DeleteOldEmptyIncidents(db);
                        db.SaveChanges();
                    }

                    scope.Complete();
                }
                catch (Exception x)
                {
                    Logger.ErrorException("Exception while closing incidents before create new: " + x.Message, x);
                }
            }
        }
       
        private void DeleteOldEmptyIncidents(IRepositoryIncident db)
        {
            // Every incident without protobufs whose TimeStamp is older than AliveIncident minutes
            // is deleted; one that was just created and has not received data yet is kept.
            var tooOld = DateTime.Now.AddMinutes(AliveIncident * -1);
            // Example: with AliveIncident at 15 and the time 10:20, an empty incident stamped
            // 10:04 is deleted and one stamped 10:06 is kept. The deletions only take effect when
            // the caller calls SaveChanges.
            List<Incident> models = db.Query().Where(item => !item.IncidentProtoBufs.Any() && item.TimeStamp < tooOld).ToList();
            Logger.Debug("Amount of incidents to delete: {0}", models.Count);

            foreach (Incident model in models)
            {
                db.Delete(model);

                Logger.Debug("Incident deleted (no attached protobufs found). Incident = {0}", model.ID);
            }
        }

        private Incident GetRunningIncident(IRepositoryIncident db)
        {
            Incident result = null;
            // Only computed in private mode. Otherwise the first filter below passes every row,
            // including private rows from other computers.
            string computerId = _isPrivateIncident ? Computer.UniqueIdOfComputer().ToString() : null;

            try
            {
                // Among the open rows stamped at or after this cutoff, the one with the latest
                // TimeStamp is chosen.
                var tooOld = DateTime.Now.AddMinutes(AliveIncident * -1);
                result = db.Query()
                    .Where(item => !_isPrivateIncident || (item.Private && item.CreatedBy.Equals(computerId)))
                    .Where(item => !item.EndedAt.HasValue && item.TimeStamp >= tooOld)
                    .OrderByDescending(x => x.TimeStamp)
                    .FirstOrDefault();

                if (result != null)
                {
                    Logger.Trace("Current IncidentID = {0}, local NodeID = {1}", result.ID, _localNode);
                }
            }
            catch (Exception x)
            {
                // On a query error, each nested message is logged and null is returned, which
                // callers treat as no running incident.
                while (x != null)
                {
                    Logger.Error("GetCurrentIncidentError1 - {0}", x.Message);
                    x = x.InnerException;
                }
            }

            // The cache is overwritten even with null, so a lookup that finds nothing also clears
            // the cached incident.
            CurrentIncident = result;
            return result;
        }

        private Incident CreateNewIncident(IRepositoryIncident db)
        {
            DateTime now = DateTime.Now;
            // TimeStamp and StartedAt share one instant. CreatedBy is set to this computer's id
            // even for public incidents.
            Incident incident = new Incident
            {
                TimeStamp = now,
                StartedAt = now,
                Private = _isPrivateIncident,
                CreatedBy = Computer.UniqueIdOfComputer().ToString()
            };

            db.Insert(incident);
            db.SaveChanges();

            Logger.Trace(_isPrivateIncident ? "A new private incident started at {0}. ID = {1}" : "A new incident started at {0}. ID = {1}", incident.StartedAt, incident.ID);

            CurrentIncident = incident;
            return incident;
        }

        /// <summary>
        /// Runs under _lockObj and reads the row again by id, so the public overloads' own lookups
        /// only decide whether to call it.
        /// </summary>
        private void CloseIncident(IRepositoryIncident db, Guid id, DateTime? endedAt)
        {
            lock (_lockObj)
            {
                Incident model = db.Query().FirstOrDefault(item => item.ID.Equals(id));
                if (model == null)
                    return;
                if (model.EndedAt.HasValue)
                {
                    Logger.Warn("Incident already marked as closed. Incident = {0}, EndedAt = {1}", model.ID, model.EndedAt);
                    return;
                }

                // A null endedAt, as passed by CloseIncident(id), sets EndedAt to the current
                // local time.
                model.EndedAt = endedAt.HasValue ? endedAt : DateTime.Now;

                Logger.Debug("Incident marked as closed. Incident = {0}, EndedAt = {1}", model.ID, model.EndedAt);

                db.Update(model);
                db.SaveChanges();

                // The cache is cleared only if it holds this incident, but the buffer and refresh
                // times below are reset whichever incident was closed.
                if (CurrentIncident?.ID == id)
                    CurrentIncident = null;

                _incidentBufferSetAt = DateTime.MinValue;
                _incidentRefreshedAt = DateTime.MinValue;
            }
        }
    }
}
