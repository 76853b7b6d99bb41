/*
 * Turns a raw alphaScout memory dump into one datalog view model per recorded session. ProcessLog
 * lets the base class prepare the binary, reads the firefighter and team names from fixed offsets,
 * then hands every byte from offset 180 onward to AlphaLinkLogDataFactory, which returns a flat
 * sequence of typed entries. ParseSessions groups that sequence into AlphaLogSession objects,
 * starting a new one at each session-start entry, and has each session trim its invalid tail,
 * which also fixes up the periodical minute counters. Each session then becomes a DatalogViewModel
 * with names, pressure, temperature and flag series, thresholds and its rebuilt raw bytes, and the
 * results are added to Data newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    public class AlphaLinkLog : CompressingDataLog
    {
        /// <summary>
        /// One leading data page is 32 bytes. Three pages (96 bytes) start at _offset, and 84 + 96
        /// = 180, which is exactly where ProcessLog starts parsing log entries.
        /// </summary>
        private const int DataPageSize = 32;
        private const int _offset = 84;
        /// <summary>
        /// Set by ParseLeadingDataPages. It keeps its empty default when the marker byte before the
        /// name is missing.
        /// </summary>
        public String FireFighterName { get; private set; }
        public String TeamName { get; private set; }

        /// <summary>
        /// The defaults are the alphaScout log type, the concrete database factory and the file
        /// reader. Each other overload replaces one of these.
        /// </summary>
        public AlphaLinkLog() : this(DatalogType.alphaScout, new DatabaseRepositoryFactory(), new FileImpl()) { }

        public AlphaLinkLog(DatalogType logType) : this(logType, new DatabaseRepositoryFactory(), new FileImpl()) { }

        public AlphaLinkLog(IDatabaseRepositoryFactory datalogDbReproFactory) : this(DatalogType.alphaScout, datalogDbReproFactory, new FileImpl()) { }

        public AlphaLinkLog(IFileImpl fileReader) : this(DatalogType.alphaScout, new DatabaseRepositoryFactory(), fileReader) { }

        public AlphaLinkLog(DatalogType logType, IDatabaseRepositoryFactory datalogDbReproFactory, IFileImpl logFileReader)
            : base(logType, datalogDbReproFactory, logFileReader)
        {
            FireFighterName = String.Empty;
            TeamName = String.Empty;
        }

        #region IFileLog implementation

        /// <summary>
        /// Returns false when preparation or the name header check fails, and true otherwise. A
        /// decoding exception is logged and the method still returns true.
        /// </summary>
        protected override Boolean ProcessLog(Byte[] binary)
        {
            if (!PrepareLog(binary))
            {
                return false;
            }

            try
            {
                if (!ParseLeadingDataPages(binary))
                {
                    return false;
                }

                // Bytes below 180 hold the leading pages, which are read separately. Entry parsing
                // starts right after them.
                var rawLogData = new AlphaLinkLogDataFactory().ParseLogData(binary.BlockCopy(180, binary.Length - 180));
                var newLog = new List<DatalogViewModel>();
                foreach (var incident in ParseSessions(binary, rawLogData))
                {
                    var dataLog = ProcessSessionData(incident);
                    newLog.Add(dataLog);
                }

                // Data is only filled after every session has been converted, so an exception
                // leaves Data without any session from this binary. Sorting by StartDate
                // descending puts the newest session first.
                Data.AddRange(newLog.OrderByDescending(x => x.StartDate).ToList());
            }
            catch (Exception ex)
            {
                Logger.Error("Exception while decoding alphaScout memory log: {0}", ex.Message);
            }

            return true;
        }

        private List<AlphaLogSession> ParseSessions(Byte[] binary, IEnumerable<IAlphaLinkLogEntry> rawLogData)
        {
            // Copied once and shared by every session, which puts these bytes at the front of its
            // rebuilt raw data.
            var leadingDataPages = new Byte[DataPageSize * 3];
            Buffer.BlockCopy(binary, _offset, leadingDataPages, 0, DataPageSize * 3);
            var listOfSessions = new List<AlphaLogSession>();


            foreach (var logEntry in rawLogData)
            {
                if (logEntry is AlphaLinkLogSessionStartEntry)
                {
                    var session = new AlphaLogSession(SerialNumber, Date, leadingDataPages, (AlphaLinkLogSessionStartEntry)logEntry);
                    listOfSessions.Add(session);
                }
                else
                {
                    // Entries that come before the first session start have no session to join and
                    // are dropped.
                    if (listOfSessions.Any())
                    {
                        listOfSessions.Last().AddLogEntry(logEntry);
                    }
                }
            }

            // Must run before ProcessSessionData. Besides trimming, it sets each periodical
            // entry's MinuteOffset, which the timestamps depend on.
            listOfSessions.ForEach(x => x.RemoveInvalidEntries());

            return listOfSessions;
        }

        /// <summary>
        /// Reads two optional 31-byte names. A name is taken only when the byte just before it
        /// equals 170.
        /// </summary>
        private Boolean ParseLeadingDataPages(Byte[] binary)
        {
            if (binary.GetLength(0) < 116)
            {
                return false;
            }
            if (binary[116] == 170)
            {
                FireFighterName = MessageHelper.ByteArrayToString(binary.Skip(117).Take(31).ToArray(), 0);
            }
            if (binary[148] == 170)
            {
                TeamName = MessageHelper.ByteArrayToString(binary.Skip(149).Take(31).ToArray(), 0);
            }
            return true;
        }

        private DatalogViewModel ProcessSessionData(AlphaLogSession incident)
        {
            // Tag name, team name and serial id are each looked up by entry type and copied only
            // when such an entry is found.
            var dataLog = new DatalogViewModel(LogType, incident.SessionStart, incident.SerialNumber);

            var tagName = incident.LogEntries.FirstOfTypeOrNull<AlphaLinkLogTagNameEntry>();
            if (tagName != null)
            {
                dataLog.Name = tagName.TagName;
            }

            var teamName = incident.LogEntries.FirstOfTypeOrNull<AlphaLinkLogTeamNameEntry>();
            if (teamName != null)
            {
                dataLog.TeamName = teamName.TeamName;
            }

            var serialId = incident.LogEntries.FirstOfTypeOrNull<AlphaLinkLogSerialIdEntry>();
            if (serialId != null)
            {
                dataLog.AlphaMitterID = serialId.AlphaMitterId;
            }

            // ProcessLogData works on the series filled here, so this call has to come first.
            ProcessPeriodicalEntries(incident, dataLog);

            ProcessLogData(dataLog);

            dataLog.SetBytes(incident.RawBytes, 0, incident.RawBytes.Length);

            return dataLog;
        }

        /// <summary>
        /// Each periodical entry yields one point per series, stamped at SessionStart plus
        /// MinutesFromStart including the wrap offset. For example, a 10:00 start and 130 minutes
        /// give 12:10.
        /// </summary>
        private void ProcessPeriodicalEntries(AlphaLogSession incident, DatalogViewModel dataLog)
        {
            var pressureValues = new List<TimeValue>();
            foreach (var entry in incident.LogEntries.OfType<AlphaLinkLogPeriodicalEntry>())
            {
                DateTime dataPointTime = incident.SessionStart.AddMinutes(entry.MinutesFromStart);
                var tempValue = new TimeValue
                {
                    TimeStamp = dataPointTime,
                    Value = (int)Temperature.FromAD(entry.RawTemperature).To(_temperatureScale)
                };
                dataLog.Temperature.Add(tempValue);

                // Raw pressure is in tens of psi: a raw 300 becomes 3000 psi before it is
                // converted to the selected scale.
                var pressureValue = new TimeValue
                {
                    TimeStamp = dataPointTime,
                    Value = (int)Pressure.FromPsi(entry.Pressure * 10).To(_pressureScale)
                };
                pressureValues.Add(pressureValue);
                // Each flag series stores its own fixed number while the flag is set and null
                // otherwise, for example LowBattery 5 and MotionAlarm 7.
                dataLog.RadioLink.Add(new TimeValue { TimeStamp = dataPointTime, Value = entry.RadioLink ? 1 : (int?)null });
                dataLog.EvacConfirm.Add(new TimeValue { TimeStamp = dataPointTime, Value = entry.EvacuationConfirmed ? 2 : (int?)null });
                dataLog.Evacuation.Add(new TimeValue { TimeStamp = dataPointTime, Value = entry.Evacuation ? 3 : (int?)null });
                dataLog.LowBattery.Add(new TimeValue { TimeStamp = dataPointTime, Value = entry.LowBattery ? 5 : (int?)null });
                dataLog.TemperatureAlarm.Add(new TimeValue { TimeStamp = dataPointTime, Value = entry.TemperatureAlarm ? 4 : (int?)null });
                dataLog.ManualAlarm.Add(new TimeValue { TimeStamp = dataPointTime, Value = entry.ManualAlarm ? 6 : (int?)null });
                dataLog.MotionAlarm.Add(new TimeValue { TimeStamp = dataPointTime, Value = entry.MotionAlarm ? 7 : (int?)null });
            }
            dataLog.AddPressureRecords(pressureValues);
        }

        private void ProcessLogData(DatalogViewModel data)
        {
            // Under NFPA the warning threshold is half of MaxPressure and the alarm threshold is
            // 25% or 35% of it. MaxPressure 4500 gives a warning at 2250 and an alarm at 1125
            // (Low) or 1575 (High). Other compliance settings leave both thresholds untouched.
            if (_compliance == PressureThresholdCompliance.Nfpa)
            {
                data.PressureWarningThreshold = (int)(data.MaxPressure * 0.5);
                switch (_alarmThreshold)
                {
                    case PressureThresholdNfpaAlarm.Low:
                        data.PressureAlarmThreshold = data.MaxPressure * 25 / 100;
                        break;
                    case PressureThresholdNfpaAlarm.High:
                        data.PressureAlarmThreshold = data.MaxPressure * 35 / 100;
                        break;
                }
            }

            // The event series are compressed before ProcessData, so it sees the compressed
            // series.
            CompressEvents(data);
            data.ProcessData();
        }

        private void CompressEvents(DatalogViewModel data)
        {
            data.RadioLink = Compress(data.RadioLink);
            data.EvacConfirm = Compress(data.EvacConfirm);
            data.Evacuation = Compress(data.Evacuation);
            data.LowBattery = Compress(data.LowBattery);
            data.TemperatureAlarm = Compress(data.TemperatureAlarm);
            data.ManualAlarm = Compress(data.ManualAlarm);
            data.MotionAlarm = Compress(data.MotionAlarm);
        }


        #endregion
    }
}
