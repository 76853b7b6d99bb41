/*
 * Stores telemetry states as serialized, hashed rows of the current incident and answers the
 * database messages about incidents and their data. SaveState lets exceptions reach the caller,
 * while GetAllIncidents, PutIncidentData and GetIncidentData catch them and return succeeded =
 * false with the message in error. Each call opens its own short-lived repository.
 * GetConnectedTelemetryNodeIds reads the keep-alive rows that the database bus writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Elronex.AlphaService.Database.Messages;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.Library.Settings;
using NLog;
using ProtoBuf;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// Telemetry persistence: every received TelemetryState is stored as an IncidentProtoBuf row of the current
    /// incident (the serialized state, its MD5 hash, the sending node and the time), in the form ReplayDB reads
    /// back; incident data is kept in the IncidentData row that shares the incident's ID.
    /// </summary>
    public class TelemetryDB : ITelemetryDB
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(TelemetryDB));

        private readonly Guid _localNode;

        private readonly bool _isPrivateIncident;

        private readonly ITelemetryIncident _telemetryIncident;

        public TelemetryDB(Guid localNode, bool isPrivateIncident, ITelemetryIncident telemetryIncident)
        {
            _localNode = localNode;
            _isPrivateIncident = isPrivateIncident;
            _telemetryIncident = telemetryIncident;
        }

        /// <summary>
        /// id is the sending node and becomes NodeID. The row's time comes from this machine's
        /// clock, not the database server's.
        /// </summary>
        public void SaveState(Guid id, TelemetryState state)
        {
            // Fetched first, so the row and the timestamp refresh both name the same incident.
            var incident = _telemetryIncident.GetCurrentIncident();
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                // Serialized with protobuf-net; these same bytes are hashed and stored.
                Serializer.Serialize(stream, state);
                bytes = stream.ToArray();
            }

            using (var repository = new DatabaseRepository<IncidentProtoBuf>(false, false, false))
            {
                repository.Insert(new IncidentProtoBuf
                {
                    IncidentID = incident.ID,
                    NodeID = id,
                    TimeStamp = DateTime.Now,
                    TelemetryState = bytes,
                    TelemetryStateHashMd5 = Md5(bytes)
                });
                repository.SaveChanges();
            }

            // Runs only after SaveChanges succeeds, so a failed save throws before the incident
            // timestamp is touched.
            _telemetryIncident.RefreshIncidentTimestamp(incident.ID);
            Logger.Trace("State of node {0} saved in incident {1} ({2} bytes)", id, incident.ID, bytes.Length);
        }

        public IEnumerable<Guid> GetConnectedTelemetryNodeIds()
        {
            // AliveNode is read from settings on each call. With 30, a node whose row was written
            // 20 seconds ago counts, and one from 40 seconds ago does not.
            var aliveNode = ServiceLocator.Instance.Resolve<ISettings>().Read(new DatabaseSettings()).AliveNode;
            var limit = DateTime.Now.AddSeconds(-aliveNode);
            using (var repository = new DatabaseRepository<IncidentConnection>(false, false, false))
            {
                // Distinct removes repeated node IDs, and ToList runs the query before the
                // repository is disposed.
                return repository.Query().Where(c => c.TimeStamp >= limit).Select(c => c.NodeID).Distinct().ToList();
            }
        }

        public DatabaseReplayGetAllIncidentsResponse GetAllIncidents()
        {
            var result = new DatabaseReplayGetAllIncidentsResponse();
            try
            {
                using (var repository = new DatabaseRepository<Incident>(false, false, false))
                {
                    // In private mode only private incidents are listed, otherwise all of them,
                    // with the newest start first.
                    var incidents = repository.Query()
                        .Where(i => !_isPrivateIncident || i.Private)
                        .OrderByDescending(i => i.StartedAt)
                        .ToList();
                    // All incident data is loaded once and matched by ID, so an incident without
                    // data gets null and ToMessage fills only its incident fields.
                    var data = repository.DbContext.Set<IncidentData>().ToList().ToDictionary(d => d.ID);
                    foreach (var incident in incidents)
                    {
                        IncidentData incidentData;
                        data.TryGetValue(incident.ID, out incidentData);
                        result.data.Add(ToMessage(incident, incidentData));
                    }
                }

                result.succeeded = true;
            }
            catch (Exception e)
            {
                // Entries already added stay in result.data when a later one fails.
                Logger.Error(e, "GetAllIncidents failed");
                result.succeeded = false;
                result.error = e.Message;
            }

            return result;
        }

        public DatabaseIncidentDataPutResponse PutIncidentData(DatabaseIncidentData data)
        {
            var result = new DatabaseIncidentDataPutResponse();
            try
            {
                // The repository is opened with validateOnSave true, unlike the read paths in this
                // class.
                using (var repository = new DatabaseRepository<IncidentData>(false, true, true))
                {
                    var id = data.Guid;
                    // Inserts when no row has this ID yet and otherwise updates in place, so a
                    // repeated put overwrites the earlier values.
                    var record = repository.FirstOrDefault(d => d.ID == id);
                    if (record == null)
                    {
                        record = repository.Insert(new IncidentData { ID = id });
                    }

                    record.TimeStamp = DateTime.Now;
                    // Only incident number, zip code, address, address name and location are
                    // turned from null into empty strings; the other text fields are stored as
                    // received.
                    record.IncidentNumber = data.incident_number ?? string.Empty;
                    record.CommandCenterNumber = data.command_center_number;
                    record.Section = data.section;
                    record.AlarmKeywords = data.alarm_keywords;
                    record.Comments = data.comments;
                    record.FDID = data.fdid;
                    record.State = data.state;
                    // A date of 0 in the message means no date and is stored as null; any other
                    // value is taken from the message's Date property.
                    record.Date = data.date == 0 ? (DateTime?)null : data.Date;
                    record.Station = data.station;
                    record.Exposure = data.exposure;
                    record.ZipCode = data.zipcode ?? string.Empty;
                    record.Address = data.address ?? string.Empty;
                    record.AddressName = data.address_name ?? string.Empty;
                    record.Location = data.location ?? string.Empty;
                    repository.SaveChanges();
                }

                result.succeeded = true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "PutIncidentData failed");
                result.succeeded = false;
                result.error = e.Message;
            }

            return result;
        }

        public DatabaseIncidentDataGetResponse GetIncidentData(Guid id)
        {
            var result = new DatabaseIncidentDataGetResponse();
            try
            {
                using (var repository = new DatabaseRepository<Incident>(false, false, false))
                {
                    var incident = repository.FirstOrDefault(i => i.ID == id);
                    var incidentData = repository.DbContext.Set<IncidentData>().FirstOrDefault(d => d.ID == id);
                    // Success depends only on the incident. Missing incident data still succeeds,
                    // with just the incident fields filled.
                    result.succeeded = incident != null;
                    if (incident == null)
                    {
                        result.error = "No incident " + id;
                    }
                    else
                    {
                        result.data = ToMessage(incident, incidentData);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "GetIncidentData failed");
                result.succeeded = false;
                result.error = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Missing text becomes empty strings. IncidentEnd and Date are set only when present, so
        /// otherwise they keep the message's defaults.
        /// </summary>
        private static DatabaseIncidentData ToMessage(Incident incident, IncidentData data)
        {
            var message = new DatabaseIncidentData
            {
                id = incident.ID.ToString(),
                IncidentStart = incident.StartedAt,
                incident_number = data?.IncidentNumber ?? string.Empty
            };
            if (incident.EndedAt.HasValue)
            {
                message.IncidentEnd = incident.EndedAt.Value;
            }

            if (data != null)
            {
                message.command_center_number = data.CommandCenterNumber ?? string.Empty;
                message.section = data.Section ?? string.Empty;
                message.alarm_keywords = data.AlarmKeywords ?? string.Empty;
                message.comments = data.Comments ?? string.Empty;
                message.fdid = data.FDID ?? string.Empty;
                message.state = data.State ?? string.Empty;
                message.station = data.Station ?? string.Empty;
                message.exposure = data.Exposure ?? string.Empty;
                message.zipcode = data.ZipCode ?? string.Empty;
                message.address = data.Address ?? string.Empty;
                message.address_name = data.AddressName ?? string.Empty;
                message.location = data.Location ?? string.Empty;
                if (data.Date.HasValue)
                {
                    message.Date = data.Date.Value;
                }
            }

            return message;
        }

        private static string Md5(byte[] bytes)
        {
            using (var md5 = MD5.Create())
            {
                // The 16 hash bytes become 32 uppercase hex characters, with the dashes that
                // BitConverter puts between bytes removed.
                return BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", string.Empty);
            }
        }
    }
}
