/*
 * Builds the row models that reports print, using database records picked by a list of incident
 * IDs. GetData checks the runtime type of the report given at construction and hands the IDs to
 * one matching Prepair method. That method opens short-lived repositories from the factory and
 * maps each entity into a presentation model through the shared GetCommon helpers. Every pressure
 * is treated as psi and converted by GetDisplayPressure into the pressure scale read when the
 * factory was built. The statistics path also rebuilds the pie and bar chart series on the report
 * itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Helpers;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Reports;
using Elronex.AlphaControl.Reports.Models;
using Elronex.AlphaControl.Reports.Models.Common;
using Elronex.AlphaService.Database;
using Elronex.Library;
using DevExpress.XtraCharts;
using Elronex.AlphaControl.Domain.AlphaService;

using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Application.ViewModels.Reporting
{
	/// <summary>
	/// Each instance is bound to one report for its whole life, so a different report needs a new
	/// ReportDataFactory.
	/// </summary>
	public class ReportDataFactory
	{
		/// <summary>
		/// Its runtime type decides in GetData which data set is built; for an
		/// IncidentStatisticsReport its chart series are also changed.
		/// </summary>
		private readonly ElronexBaseReport _targetReport;

		/// <summary>
		/// Read once in the constructor and used by every GetDisplayPressure call and every
		/// DisplayPressureScale text.
		/// </summary>
		private readonly PressureScale _settingsPressureScale;

		/// <summary>
		/// Kept so GetCommonSensorLogByAltairId can resolve the telemetry gas data when it runs.
		/// </summary>
		private readonly IServiceLocator _serviceLocator = null;

		private readonly IDatabaseRepositoryFactory _dbRepoFactory = null;

		/// <summary>
		/// Both services are resolved here, so a missing registration surfaces when the factory is
		/// built, not when data is requested.
		/// </summary>
		public ReportDataFactory(IServiceLocator serviceLocator, ElronexBaseReport report)
		{
            _serviceLocator = serviceLocator;
            _dbRepoFactory = serviceLocator.Resolve<IDatabaseRepositoryFactory>();
            _targetReport = report;
			_settingsPressureScale = serviceLocator.Resolve<IGlobalSettingMapper>().PressureScale;
		}

        /// <summary>
        /// The type checks run in order and the first match wins, which matters if one report class
        /// derives from another listed here; any other report type gets an empty sequence.
        /// </summary>
        public IEnumerable<object> GetData(IEnumerable<Guid> parentSource)
        {
            IEnumerable<object> reportModel = Enumerable.Empty<object>();
			if (_targetReport is Altair5HistoryReport)
			{
				reportModel = PrepairAltair5HistoryReport(parentSource);
			}
			else if (_targetReport is IncidentLogReport)
            {
                reportModel = PrepairIncidentLogReport(parentSource);
            }
            else if (_targetReport is IncidentStatisticsReport)
            {
                var targetReport = _targetReport as IncidentStatisticsReport;
                reportModel = PrepairIncidentStatisticsReport(parentSource, targetReport);
            }
            else if (_targetReport is IncidentsPerUserReport)
            {
                reportModel = PrepairIncidentPerUserReport(parentSource);
            }
            else if (_targetReport is AlphaScoutIncidentHistoryReport)
            {
                reportModel = PrepairAlphaScoutsPerIncidentReport(parentSource);
            }
            else if (_targetReport is PressureUsagePerAlphaScoutReport)
            {
                reportModel = PrepairPressureUsagePerAlphaScoutReport(parentSource);
            }
            return reportModel;
        }
        /// <summary>
        /// Makes one item per incident ID in input order; for each scout in that incident it
        /// attaches the event log without records of type 0. An unknown ID still gives an item,
        /// holding an empty IncidentModel.
        /// </summary>
        private IEnumerable<object> PrepairIncidentLogReport(IEnumerable<Guid> parentSource)
        {
            var reportItems = new List<IncidentLogReportModel>();

            foreach(Guid incidentID in parentSource)
            {
                var reportItem = new IncidentLogReportModel();

                reportItem.Incident = GetCommonIncidentModelById(incidentID);
                reportItem.DisplayPressureScale = _settingsPressureScale.ToString("g");

                // A fresh scout repository is opened and disposed for every incident in the loop.
                using (IDatabaseRepository<AlphaScout> alphaScoutsRepo = _dbRepoFactory.CreateDatabaseRepository<AlphaScout>(true, false, false))
                {
                    // get the Alpha Scouts attached to the relevant Incident
                    IEnumerable<AlphaScout> assAttachedToIncident = alphaScoutsRepo.Select(alphaScout => alphaScout.IncidentID == incidentID);

                    foreach (AlphaScout ass in assAttachedToIncident)
                    {
                        // (create a technical presentation of the Alpha Scout)
                        AlphaScoutModel presentedAlphaScout = GetCommonAlphaScoutByEntity(ass);

                        // (get it's event log)
                        IEnumerable<AlphaScoutLog> eventLog = GetAlphaScoutLogCollection(ass.ID, false);
                        presentedAlphaScout.EventLog.AddRange(GetCommonAlphaScoutEventCollection(eventLog));


                        // When filtering leaves no events, UsedPressure is not computed and keeps
                        // the model's default.
                        if (presentedAlphaScout.EventLog.Any())
                        {
                            presentedAlphaScout.UsedPressure = CalculateUsedPressure(ass.ID);
                        }

                        reportItem.AlphaScoutItems.Add(presentedAlphaScout);
                    }
                }

                reportItems.Add(reportItem);
            }

            return reportItems;
        }

        /// <summary>
        /// Builds the same model type as the incident log, but keeps all log record types, drops
        /// leading records without a positive pressure, and always computes UsedPressure.
        /// </summary>
        private IEnumerable<object> PrepairPressureUsagePerAlphaScoutReport(IEnumerable<Guid> parentSource)
        {
            var reportItems = new List<IncidentLogReportModel>();

            foreach (Guid incidentID in parentSource)
            {
                var reportItem = new IncidentLogReportModel();

                reportItem.Incident = GetCommonIncidentModelById(incidentID);
                reportItem.DisplayPressureScale = _settingsPressureScale.ToString("g");

                using (IDatabaseRepository<AlphaScout> alphaScoutsRepo = _dbRepoFactory.CreateDatabaseRepository<AlphaScout>(true, false, false))
                {
                    // get the Alpha Scouts attached to the relevant Incident
                    IEnumerable<AlphaScout> assAttachedToIncident = alphaScoutsRepo.Select(alphaScout => alphaScout.IncidentID == incidentID);

                    foreach (AlphaScout ass in assAttachedToIncident)
                    {
                        // (create a technical presentation of the Alpha Scout)
                        AlphaScoutModel presentedAlphaScout = GetCommonAlphaScoutByEntity(ass);

                        // (get it's event log)
                        List<AlphaScoutLog> eventLog = GetAlphaScoutLogCollection(ass.ID, true).ToList();

                        // remove the first items, that do not have a valid pressure value....
                        int startIndex = eventLog.FindIndex(record => record.Pressure > 0);
                        if (startIndex == -1)
                            startIndex = 0;

                        presentedAlphaScout.EventLog.AddRange(GetCommonAlphaScoutEventCollection(eventLog.Skip(startIndex)));

                        // Computed from the scout's full log in the database, not the trimmed
                        // list; leading zero records only count as rises, which
                        // CalculateUsedPressure ignores.
                        presentedAlphaScout.UsedPressure = CalculateUsedPressure(ass.ID);

                        reportItem.AlphaScoutItems.Add(presentedAlphaScout);
                    }
                }

                reportItems.Add(reportItem);
            }

            return reportItems;
        }

        /// <summary>
        /// Loads every scout with a non-zero serial in any of the given incidents in one query,
        /// then groups them into one section per serial number. The grouping only works because the
        /// sort by serial puts equal serials next to each other; the loop opens a new section
        /// whenever the serial changes from the previous scout.
        /// </summary>
        private IEnumerable<object> PrepairAlphaScoutsPerIncidentReport(IEnumerable<Guid> parentSource)
        {
            var reportModel = new List<AlphaScoutIncidentHistoryModel>();

            using (IDatabaseRepository<AlphaScout> alphaScoutsRepo = _dbRepoFactory.CreateDatabaseRepository<AlphaScout>(true, true, true))
            {
                // get the Alpha Scouts attached to the relevant Incident
                var assAttachedToIncident = alphaScoutsRepo.Select(scout => parentSource.Contains(scout.IncidentID) && scout.SerialNumber != 0)
                                                           .OrderBy(record => record.SerialNumber)
                                                           .ThenBy(record => record.IncidentID);

                // Starts at -1, so the first scout is compared against it and opens the first
                // section; reportModelPerASSNumber must be set before the Add below uses it.
                int? currentAltairSerialNumber = -1;
                AlphaScoutIncidentHistoryModel reportModelPerASSNumber = null;

                foreach (AlphaScout ass in assAttachedToIncident)
                {
                    // (new AlphaScout section in report)
                    if (ass.SerialNumber != currentAltairSerialNumber)
                    {
                        reportModelPerASSNumber = new AlphaScoutIncidentHistoryModel();
                        // X6 pads the hex form to six digits, for example serial 4660 gives
                        // "DEC:4660 / HEX:001234".
                        reportModelPerASSNumber.AlphaScoutSerialNumber = string.Format("DEC:{0} / HEX:{1}", ass.SerialNumber, ass.SerialNumber.ToString("X6"));
                        reportModel.Add(reportModelPerASSNumber);
                    }

                    var relation = new ScoutIncidentPair();

                    IncidentModel presentedIncident = GetCommonIncidentModelById(ass.IncidentID);

                    AlphaScoutModel presentedAlphaScout = GetCommonAlphaScoutByEntity(ass);
                    // The default argument keeps all record types. The same log is converted
                    // twice, giving the scout's EventLog and the pair's AlphaScoutEventLog
                    // separate lists.
                    IEnumerable<AlphaScoutLog> eventLog = GetAlphaScoutLogCollection(ass.ID);

                    presentedAlphaScout.EventLog.AddRange(GetCommonAlphaScoutEventCollection(eventLog));
                    presentedAlphaScout.UsedPressure = CalculateUsedPressure(ass.ID);

                    relation.Incident = presentedIncident;
                    relation.AlphaScoutModel = presentedAlphaScout;
                    relation.AlphaScoutEventLog.AddRange(GetCommonAlphaScoutEventCollection(eventLog));

                    reportModelPerASSNumber.ScoutIncidentPairs.Add(relation);

                    //Update Loop
                    currentAltairSerialNumber = ass.SerialNumber;
                }
            }

            return reportModel;
        }

        /// <summary>
        /// Collects every given incident, ordered by TimeStamp, into a single statistic model and
        /// then fills the report's charts from it. The returned list always has exactly that one
        /// model, even when no incident matched.
        /// </summary>
        private IEnumerable<IncidentStatisticReportModel> PrepairIncidentStatisticsReport(IEnumerable<Guid> parentSource, IncidentStatisticsReport targetReport)
        {
            var incidentStatistic = new IncidentStatisticReportModel();
            var reportModel = new List<IncidentStatisticReportModel> { incidentStatistic };
            using (IDatabaseRepository<Incident> repoIncidents = _dbRepoFactory.CreateDatabaseRepository<Incident>())
            {
                foreach (Incident incident in repoIncidents.Select(record => parentSource.Contains(record.ID)).OrderBy(record => record.TimeStamp))
                {
                    // An incident with no end is counted as running until the current local time,
                    // so its duration grows with each call.
                    var item = new IncidentStatisticItem { StartedAt = incident.StartedAt, EndedAt = incident.EndedAt ?? DateTime.Now };

                    if (incident.IncidentData != null)
                    {
                        item.Location = incident.IncidentData.Location;
                        item.AlarmKeywords = incident.IncidentData.AlarmKeywords;
                    }

                    incidentStatistic.Add(item);
                };
            }

            // Clearing first means a repeated GetData call replaces the series instead of adding a
            // second copy.
            targetReport.PieChart.Series.Clear();
            targetReport.BarChart.Series.Clear();

            // at this point no additional validation is needed, since we currently have only one report item
            targetReport.PieChart.Series.Add(incidentStatistic.GetKeywordPieChartSeries());
            targetReport.BarChart.Series.Add(incidentStatistic.GetMonthlyStatisticSeries());

            return reportModel;
        }

        /// <summary>
        /// Makes one item per incident ID with every Altair of that incident and its sensor log. An
        /// incident without Altairs still gives an item, with an empty number and no data sets.
        /// </summary>
        private IEnumerable<object> PrepairAltair5HistoryReport(IEnumerable<Guid> parentSource)
        {
            var reportItems = new List<Altair5HistoryReportModel>();
			
            foreach (Guid incidentID in parentSource)
            {
                var reportItem = new Altair5HistoryReportModel();
                
				using (IDatabaseRepository<Altair> repoAltairs = _dbRepoFactory.CreateDatabaseRepository<Altair>(true, false, false))
                {
                    foreach (Altair altair in repoAltairs.Select(altair => altair.IncidentID == incidentID))
                    {
                        // The incident number comes from the first Altair whose incident has data;
                        // later Altairs do not overwrite it.
                        if (string.IsNullOrEmpty(reportItem.IncidentNumber) && altair.Incident.IncidentData != null)
                            reportItem.IncidentNumber = altair.Incident.IncidentData.IncidentNumber;

                        var presentationAltair = GetCommonAltairByEntity(altair);
                        var log = GetCommonSensorLogByAltairId(altair.ID);

                        presentationAltair.MessageDataSets.AddRange(log);

                        reportItem.AltairDataSets.Add(presentationAltair);
                    }
                }

                reportItems.Add(reportItem);
			}

			return reportItems;
		}

        /// <summary>
        /// Derives an end time for an incident that has none. It takes the latest IncidentProtoBuf
        /// timestamp across the given incidents and keeps it only if it is later than StartedAt.
        /// Otherwise it uses the greatest incident TimeStamp. Example: started 10:00 with a latest
        /// protobuf at 09:58 falls back to the incident TimeStamp; a null StartedAt makes the
        /// comparison false and also falls back.
        /// </summary>
        private DateTime? FixEndedAt(IEnumerable<Incident> incidents, DateTime? StartedAt)
        {
            
            DateTime? maxDateTime = incidents.SelectMany(x => x.IncidentProtoBufs).OrderByDescending(x => x.TimeStamp).Select(x => x.TimeStamp).FirstOrDefault();
            if (maxDateTime == null || !(maxDateTime > StartedAt))
            {
                maxDateTime = incidents.Max(i => i.TimeStamp);
            }

            return maxDateTime;
        }

        // returnValue == true --> there is no incident displayed
        // skipUnfinished should be false for Incident Statistics
        private bool SkipThisIncident(IDatabaseRepository<Incident> incidentRepo, Guid incidentID, bool skipUnfinished = true)
        {
            Incident incidentRepoIndex = incidentRepo.FirstOrDefault(incident => incident.ID == incidentID);

            DateTime? enddate = incidentRepoIndex.EndedAt;

            if (enddate == null)
            {
                enddate = FixEndedAt(incidentRepo.Select(incident => incident.ID.Equals(incidentID)), incidentRepoIndex.StartedAt);
            }

            if (enddate == null)
            {
                if(!skipUnfinished)
                {
                    NLogManager.GetLogger(GetType()).Info("this incident never ended - display it anyway...");
                    return false;
                }
                else
                {
                    NLogManager.GetLogger(GetType()).Fatal("this incident never ended - this record is invalid for given report! skipping this record...");
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Makes one row per scout, skipping incidents SkipThisIncident rejects. A scout ID already
        /// emitted is not added again, so each scout appears once across all incidents. Rows follow
        /// the order of the input IDs and then the repository order.
        /// </summary>
        private IEnumerable<object> PrepairIncidentPerUserReport(IEnumerable<Guid> parentSource)
        {
            var reportItems = new List<IncidentsPerUserReportModel>();

            // Only the presence of a key is checked; it records which scout IDs already have a
            // row.
            var loggedScouts = new Dictionary<Guid, byte>();

            using (IDatabaseRepository<Incident> incidentRepo = _dbRepoFactory.CreateDatabaseRepository<Incident>())
            {
                foreach (Guid incidentID in parentSource)
                {
                    // skip all the records which do not have an end time....
                    if (SkipThisIncident(incidentRepo, incidentID))
                        continue;

                    // A new scout repository is opened for each incident while the incident
                    // repository stays open around the whole loop.
                    using (IDatabaseRepository<AlphaScout> scoutRepo = _dbRepoFactory.CreateDatabaseRepository<AlphaScout>())
                    foreach (AlphaScout ass in scoutRepo.Select(alphaScout => alphaScout.IncidentID == incidentID))
                        {
                            if (!loggedScouts.ContainsKey(ass.ID))
                            {
                                var presentationModel = new IncidentsPerUserReportModel
                                {
                                    Incident = GetCommonIncidentModelByEntity(ass.Incident),
                                    AlphaScout = GetCommonAlphaScoutByEntity(ass),
                                };

                                reportItems.Add(presentationModel);
                                loggedScouts.Add(ass.ID, 0x00);
                            }
                        }
                }
            }

            return reportItems;
        }

        /// <summary>
        /// An iterator, so the repository is opened only when a caller starts enumerating and is
        /// disposed when enumeration ends or is abandoned. Records with gas number 0 are left out,
        /// and the rest come in time order. The gas name and the formatted value both come from the
        /// telemetry gas data for that gas number.
        /// </summary>
        IEnumerable<AltairLogModel> GetCommonSensorLogByAltairId(Guid altairID)
        {
            var telemetryGasData = _serviceLocator.Resolve<ITelemetryAltairGasData>();

            using (IDatabaseRepository<AltairLog> repo = _dbRepoFactory.CreateDatabaseRepository<AltairLog>())
            {
                IOrderedEnumerable<AltairLog> filteredLogBySingleFileId = repo.Select(log => log.AltairID == altairID && log.GasNumber != 0).OrderBy(log => log.TimeStamp);
                foreach (AltairLog log in filteredLogBySingleFileId)
                {
                    var eventDataSet = new AltairLogModel();

                    eventDataSet.ResourceKey = log.Event.ResourceKey;
                    eventDataSet.Timestamp = log.TimeStamp;
                    eventDataSet.GasName = telemetryGasData.GasDataByType(log.GasNumber).ShortName;
                    eventDataSet.DisplayValue = telemetryGasData.ShortFormat(log.GasNumber, log.Value);

                    // ## presentation ##
                    eventDataSet.Severity = log.Serverity;
                    eventDataSet.Confirmed = log.Confirmed;
                    eventDataSet.Ended = log.Ended;

                    yield return eventDataSet;
                }
            }
        }

        /// <summary>
        /// Adds up only the drops between consecutive records in time order and ignores rises.
        /// Example: 300, 250, 260, 200 psi gives 50 + 60 = 110 psi before conversion. A scout
        /// without log records gives 0.
        /// </summary>
        decimal CalculateUsedPressure(Guid alphaScoutID)
        {
            decimal usedPressure = 0;

            using (var repo = _dbRepoFactory.CreateDatabaseRepository<AlphaScoutLog>())
            {
                var pressureLogs = repo.Select(log => log.AlphaScoutID == alphaScoutID)
                                       .OrderBy(log => log.TimeStamp)
                                       .Select(log => new { log.Pressure });

                if (pressureLogs.Any())
                {
                    // Starting from the first value makes the first loop step add nothing.
                    decimal lastPressure = pressureLogs.First().Pressure;

                    foreach (var log in pressureLogs)
                    {
                        if (log.Pressure < lastPressure)
                            usedPressure += lastPressure - log.Pressure;

                        lastPressure = log.Pressure;
                    }
                }
            }

            // The sum is converted once, after all drops are added in psi.
            usedPressure = GetDisplayPressure(usedPressure);

            return usedPressure;
        }

        /// <summary>
        /// Joins every team log name of all teams linked to the Altair's scout, which can list more
        /// names than GetTeamName. Empty names are skipped, and because the names are sorted first,
        /// duplicates are adjacent and the prevName check drops them.
        /// </summary>
        AltairModel GetCommonAltairByEntity(Altair altair)
        {
            var model = new AltairModel();
            model.AlphaScoutSerialNo = string.Format("DEC:{0} / HEX:{1}", altair.AlphaScout.SerialNumber, altair.AlphaScout.SerialNumber.ToString("X6"));
            model.AltairSerialNumber = altair.SerialNumber;

            var stringBuilder = new StringBuilder();
            var team = altair.AlphaScout
                             .TeamLinks
                             .Select(x => x.Team)
                             .SelectMany(x => x.TeamLogs)
                             .Select(x => new { x.Name })
                             .OrderBy(x => x.Name);

            if (team != null)
            {
                var prevName = string.Empty;
                foreach (var tx in team)
                {
                    if (!string.IsNullOrEmpty(tx.Name) && prevName != tx.Name)
                    {
                        stringBuilder.AppendFormat("{0}, ", tx.Name);
                        prevName = tx.Name;
                    }
                }
            }

            model.Team = stringBuilder.ToString();

            // Example: names B, A, A and an empty one sort to "", A, A, B, build "A, B, ", and
            // cutting at the last comma leaves "A, B".
            if (model.Team.LastIndexOf(',') != -1)
            {
                model.Team = model.Team.Remove(model.Team.LastIndexOf(','));
            }
            
            model.LoginAt = altair.AlphaScout.LoginAt;
            return model;
        }

        /// <summary>
        /// An ID with no matching incident passes null on, which gives an empty IncidentModel.
        /// </summary>
        IncidentModel GetCommonIncidentModelById(Guid incidentId)
        {
            var incidentModel = new IncidentModel();

            using (var incidentRepo = _dbRepoFactory.CreateDatabaseRepository<Incident>())
            {
                Incident dbEntity = incidentRepo.Select(incident => incident.ID == incidentId).FirstOrDefault();
                incidentModel = GetCommonIncidentModelByEntity(dbEntity);
            }

            return incidentModel;
        }

        /// <summary>
        /// Copies the incident times and, when IncidentData exists, its text fields; without
        /// IncidentData those fields keep their defaults. A missing EndedAt is replaced by a value
        /// derived through FixEndedAt from a separate repository query.
        /// </summary>
        IncidentModel GetCommonIncidentModelByEntity(Incident dbEntity)
        {
            var incidentModel = new IncidentModel();

            if (dbEntity != null)
            {
                incidentModel.ID = dbEntity.ID;
                incidentModel.StartedAt = dbEntity.StartedAt;
                incidentModel.EndedAt = dbEntity.EndedAt;

                // fix the enddates...
                // is never ended at all
                if (dbEntity.EndedAt == null)
                {
                    using (IDatabaseRepository<Incident> incidentRepo = _dbRepoFactory.CreateDatabaseRepository<Incident>(true, true, true))
                    {
                        incidentModel.EndedAt = FixEndedAt(incidentRepo.Query().Where(x => x.ID.Equals(dbEntity.ID)), incidentModel.StartedAt);
                    }
                }

                if (dbEntity.IncidentData != null)
                {
                    incidentModel.Description = dbEntity.IncidentData.Comments;
                    incidentModel.AlarmKeywords = dbEntity.IncidentData.AlarmKeywords;
                    incidentModel.DispatchCenterNumber = dbEntity.IncidentData.CommandCenterNumber;
                    incidentModel.IncidentMissionNumber = dbEntity.IncidentData.IncidentNumber;
                }
            }

            return incidentModel;
        }

        /// <summary>
        /// Builds the whole list at once, and each pressure is converted to the display scale. The
        /// "g" format gives the enum member name, or the number if the value has no name.
        /// </summary>
        IEnumerable<AlphaScoutLogModel> GetCommonAlphaScoutEventCollection(IEnumerable<AlphaScoutLog> eventCollection)
        {
            var presentationEventCollection = new List<AlphaScoutLogModel>();

            foreach (AlphaScoutLog eventEntry in eventCollection)
            {
                var logModel = new AlphaScoutLogModel();

                logModel.EventOccuredAtDateTime = eventEntry.TimeStamp;
                logModel.PressureAtEventOccurrence = GetDisplayPressure(eventEntry.Pressure);
                logModel.EventType = eventEntry.Type;
                logModel.EventText = eventEntry.Type.ToString("g");
                logModel.Ended = eventEntry.Ended;

                presentationEventCollection.Add(logModel);
            }

            return presentationEventCollection;
        }

        /// <summary>
        /// With includePressureValues false, records whose Type is 0 are left out. ToList runs the
        /// query before the using block disposes the repository, so callers get records they can
        /// still use.
        /// </summary>
        IEnumerable<AlphaScoutLog> GetAlphaScoutLogCollection(Guid alphaScoutID, bool includePressureValues = true)
        {
            using (IDatabaseRepository<AlphaScoutLog> scoutLogRepo = _dbRepoFactory.CreateDatabaseRepository<AlphaScoutLog>())
            {
                if(includePressureValues)
                {
                    return scoutLogRepo.Select(log => log.AlphaScoutID == alphaScoutID)
                                       .OrderBy(log => log.TimeStamp)
                                       .ToList();
                }
                else
                {
                    return scoutLogRepo.Select(log => log.AlphaScoutID == alphaScoutID && (long)log.Type != 0)
                                       .OrderBy(log => log.TimeStamp)
                                       .ToList();
                }
            }
        }

        /// <summary>
        /// Gives the same records as GetAlphaScoutLogCollection with includePressureValues true.
        /// </summary>
        IEnumerable<AlphaScoutLog> GetAlphaScoutLogCollectionComplete(Guid alphaScoutID)
        {
            using (IDatabaseRepository<AlphaScoutLog> scoutLogRepo = _dbRepoFactory.CreateDatabaseRepository<AlphaScoutLog>())
            {
                return scoutLogRepo.Select(log => log.AlphaScoutID == alphaScoutID).OrderBy(log => log.TimeStamp).ToList();
            }
        }

        /// <summary>
        /// Maps a scout entity to its report model and converts each stored pressure to the display
        /// scale. Virtual scouts get a null serial number. The team text comes from GetTeamName,
        /// and incident times and the incident number are filled only when the related incident and
        /// its data exist.
        /// </summary>
        AlphaScoutModel GetCommonAlphaScoutByEntity(AlphaScout dbEntity)
        {
            var model = new AlphaScoutModel();

            model.ID = dbEntity.ID;

            model.FireFighterName = dbEntity.FireFighterName;
            model.Team = GetTeamName(dbEntity.TeamLinks);
            model.LoginDateTime = dbEntity.LoginAt;
            model.LoginPressureValue = GetDisplayPressure(dbEntity.LoginPressure);

            model.LogoutDateTime = dbEntity.LogoutAt;
            model.FinishedPressureValue = GetDisplayPressure(dbEntity.FinishedPressure);

            model.OneThirdOfPressureConsumedAt = dbEntity.OneThirdAt;
            model.OneThirdPressureValue = GetDisplayPressure(dbEntity.OneThirdPressure);

            model.TwoThirdOfPressureConsumedAt = dbEntity.TwoThirdAt;
            model.TwoThirdPressureValue = GetDisplayPressure(dbEntity.TwoThirdPressure);

            model.SerialNumber = dbEntity.IsVirtual ? null : string.Format("DEC:{0} / HEX:{0:X6}", dbEntity.SerialNumber);

            model.StartedBreathingDateTime = dbEntity.StartBreathingAt;
            model.StartedBreathingPressureValue = GetDisplayPressure(dbEntity.StartBreatingPressure);

            model.FirmwareMajor = dbEntity.SoftwareMajor;
            model.FirmwareMinor = dbEntity.SoftwareMinor;

            model.RadioModuleSerialNumber = dbEntity.RadioModule;
            model.RadioModuleFirmwareMajor = dbEntity.FirmwareMajor;
            model.RadioModuleFirmwareMinor = dbEntity.FirmwareMinor;

            // ## AlphaBase ##
            model.AlphaBaseName = dbEntity.AlphaBase.Name;
            model.AlphaBaseSerialNumber = dbEntity.AlphaBase.SerialNumber;

            // ## Incident ##
            if (dbEntity.Incident != null)
            {
                model.IncidentStartedAt = dbEntity.Incident.StartedAt; // incident starttime
                model.IncidentEndedAt = dbEntity.Incident.EndedAt; // incident endedtime

                if (dbEntity.Incident.IncidentData != null)
                {
                    model.IncidentNumber = dbEntity.Incident.IncidentData.IncidentNumber;
                }
            }

            return model;
        }

        /// <summary>
        /// For each linked team, takes the first TeamLog with that team ID and joins the names with
        /// ", ". With asList false it stops after the first name found. When no name is found it
        /// gives "-".
        /// </summary>
        string GetTeamName(IEnumerable<TeamLink> teamLinks, bool asList = true)
        {
            using (var repo = _dbRepoFactory.CreateDatabaseRepository<TeamLog>())
            {
                var sb = new StringBuilder();

                foreach (TeamLink link in teamLinks)
                {
                    Guid teamId = link.TeamID;
                    TeamLog teamLog = repo.FirstOrDefault(dbTeam => dbTeam.TeamID == teamId);

                    if (teamLog != null)
                    {
                        if (sb.Length > 0)
                            sb.Append(", ");

                        sb.Append(teamLog.Name);

                        if (!asList)
                            break;
                    }
                }

                return sb.Length > 0 ? sb.ToString() : "-";
            }
        }

        /// <summary>
        /// The value passes through double for the unit conversion and comes back as decimal, so
        /// the result can carry double rounding.
        /// </summary>
        decimal GetDisplayPressure(decimal psiPressure)
        {
            return Convert.ToDecimal(Elronex.Library.Measures.Pressure.FromPsi(Convert.ToDouble(psiPressure)).To(_settingsPressureScale));
        }
    }
}
