/*
 * Shared base for data logs whose stored bytes start with a fixed text header before the device
 * payload. ReadLog loads the raw bytes from a database record, a file or a caller-supplied array,
 * and hands them to the subclass's ProcessLog. PrepareLog, available to subclasses, caches the
 * global unit and threshold settings in the protected fields and then parses the header into Date
 * and SerialNumber. AddLogHeader writes the same header layout that ReadHeader reads back, so the
 * two must change together. Compress thins a time series by dropping the inner points of
 * one-minute runs, and WorkingTime sums the minutes of the parsed Data.
 */
using Elronex.Library;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.Library.Measures;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    //Methoden, für die beim Komprimieren von Daten geröntigten Funktionen
    public abstract class CompressingDataLog
        : DataLogBase
    {
        /// <summary>
        /// Unit and threshold settings filled by PrepareLog from the global settings; they hold
        /// their default enum values until PrepareLog runs.
        /// </summary>
        protected TemperatureScale _temperatureScale;
        protected PressureScale _pressureScale;
        protected PressureThresholdCompliance _compliance;
        protected PressureThresholdNfpaAlarm _alarmThreshold;
        /// <summary>
        /// Used in this class only by ReadLog(Guid), to open a repository on the stored datalog
        /// records.
        /// </summary>
        protected readonly IDatabaseRepositoryFactory _datalogDatabaseRepositoryFactory;

        /// <inheritdoc/>
        public TimeSpan WorkingTime
        {
            // Adds up the Duration of each entry in Data as whole minutes. The TimeSpan
            // constructor carries minutes over into hours, so durations 30 and 45 give 1 hour 15
            // minutes. An empty Data gives zero.
            get
            {
                var minutes = 0;
                foreach (var item in Data)
                {
                    minutes = minutes + item.Duration;
                }
                return new TimeSpan(0, minutes, 0);
            }
        }

        protected CompressingDataLog(DatalogType logType, IDatabaseRepositoryFactory datalogDbReproFactory, IFileImpl logFileReader)
            : base(logType, logFileReader)
        {
            _datalogDatabaseRepositoryFactory = datalogDbReproFactory;
            // Date starts as DateTime.MinValue and SerialNumber as empty, and they stay that way
            // until ReadHeader succeeds.
            Date = new DateTime();
            SerialNumber = string.Empty;
        }

        /// <summary>
        /// Compress a datalog
        /// </summary>
        /// <param name="events"></param>
        /// <returns></returns>
        protected List<TimeValue> Compress(List<TimeValue> events)
        {
            var compressed = new List<TimeValue>();

            // Empty input yields an empty list. The caller's list is not reordered, because
            // OrderBy works on a sorted copy.
            if (events.Any())
            {
                var orderedEvents = events.OrderBy(x => x.TimeStamp).ToList();

                // Starts at MinValue so that the first valued entry is kept, unless its time is
                // exactly MinValue plus one minute.
                var lastTimeStamp = DateTime.MinValue;

                // Stops one short of the end because each step looks at the next entry, and the
                // last entry is added after the loop. Trace: valued entries at 10:00, 10:01, 10:02
                // and 10:03 keep 10:00, which has no predecessor. They skip 10:01 and 10:02, whose
                // neighbours on both sides are one minute away. They add 10:03 after the loop.
                for (var i = 0; i < orderedEvents.Count - 1; i++)
                {
                    // add timevaluepair if no value
                    if (!orderedEvents[i].Value.HasValue)
                    {
                        // Entries without a value are always kept and do not move lastTimeStamp. A
                        // later valued entry is therefore compared with the last valued entry
                        // before it.
                        compressed.Add(orderedEvents[i]);

                        continue;
                    }

                    // add timevaluepair if value is next after lastTimeStamp
                    if (lastTimeStamp.AddMinutes(1) != orderedEvents[i].TimeStamp)
                    {
                        // Kept because it does not follow the previous valued entry by exactly one
                        // minute, so it starts a new run.
                        compressed.Add(orderedEvents[i]);
                    }
                    // add if value is no successor for the next one
                    else if (orderedEvents[i + 1].Value.HasValue)
                    {
                        // Inside a run, the entry is kept only if the next valued entry is not
                        // exactly one minute later, which makes this entry the end of the run.
                        if (orderedEvents[i].TimeStamp.AddMinutes(1) != orderedEvents[i + 1].TimeStamp)
                        {
                            compressed.Add(orderedEvents[i]);
                        }
                    }
                    else
                    {
                        // Kept when the next entry has no value, so a run before a value gap
                        // always ends with a stored point.
                        compressed.Add(orderedEvents[i]);
                    }
                    lastTimeStamp = orderedEvents[i].TimeStamp;
                }

                // The newest entry is always kept, whether or not it has a value. A single-entry
                // input reaches only this line.
                compressed.Add(orderedEvents.Last());
            }

            // A result made only of entries without values, such as a single entry with no value,
            // is replaced by an empty list.
            return compressed.All(x => !x.Value.HasValue) ? new List<TimeValue>() : compressed;
        }

        /// <inheritdoc/>
        /// Must have the same behaviour like <see cref="ReadLog(string, BottleSize)"/> because we do not know which of both funktion is called by the user
        public override bool ReadLog(Guid id)
        {
            byte[] binary = null;

            using (var datalogRepo = _datalogDatabaseRepositoryFactory.CreateDatabaseRepository<DatalogRecord>(true, true, true))
            {
                // Takes the first record whose ID matches. LogType is overwritten from the record
                // only when a record is found.
                var log = datalogRepo.FirstOrDefault(x => x.ID.Equals(id));
                if (log != null)
                {
                    binary = log.Datalog;
                    LogType = log.LogType;
                }
            }

            // A missing record, or a record without datalog bytes, returns false before any
            // parsing.
            if (binary == null) return false;

            return this.ProcessLog(binary);
        }

        public override bool ReadLog(byte[] bytes, BottleSize bottleSize)
        {
            // The bottle size is not used here; the bytes go straight to ProcessLog.
            return ProcessLog(bytes);
        }

        /// <inheritdoc/>
        /// Must have the same behaviour like <see cref="ReadLog(Guid)"/> because we do not know which of both funktion is called by the user
        public override bool ReadLog(string filename, BottleSize bottleSize)
        {
            // Reads the whole file through the injected file abstraction; the bottle size is not
            // used.
            var binary = _logFileReader.ReadAllBytes(filename);

            return ProcessLog(binary);
        }

        /// <summary>
        /// Format-specific parsing shared by all three ReadLog paths; its result is what they
        /// return.
        /// </summary>
        protected abstract bool ProcessLog(byte[] binary);

        public static byte[] AddLogHeader(byte[] log, DateTime logTime)
        {
            // Writes the header without a serial field, so the payload starts at byte 63.
            // ReadHeader(log, false) is the matching reader.
            return AddLogHeader(log, logTime, string.Empty, false);
        }

        public static byte[] AddLogHeader(byte[] log, DateTime logTime, string serialNumber)
        {
            // Writes all four header fields, so the payload starts at byte 84. The virtual
            // ReadHeader(log) reads this form.
            return AddLogHeader(log, logTime, serialNumber, true);
        }

        /// <summary>
        /// Add the log header to the log
        /// </summary>
        /// <param name="log"></param>
        /// <param name="logTime"></param>
        /// <param name="serialNumber"></param>
        /// <param name="addSerialNumber"></param>
        /// <returns></returns>
        private static byte[] AddLogHeader(byte[] log, DateTime logTime, string serialNumber, bool addSerialNumber)
        {
            try
            {
                var ascii = new ASCIIEncoding();
                // Source of zero padding; 20 is the fixed slot size of every header field.
                var emptyLogHeader = Enumerable.Repeat((byte)0, 20).ToArray();

                using (var ms = new MemoryStream())
                {
                    // Each field is one length byte followed by a 20-byte slot holding the ASCII
                    // text padded with zeros. Fields therefore begin at bytes 0, 21, 42 and 63,
                    // which are the offsets ReadHeader uses.
                    var identifyer = "-1-";
                    ms.WriteByte((byte)identifyer.Length);
                    ms.Write(ascii.GetBytes(identifyer), 0, identifyer.Length);
                    ms.Write(emptyLogHeader, 0, 20 - identifyer.Length);

                    // Ten characters, day first, which ReadHeader parses with German culture
                    // rules.
                    var date = logTime.ToString("dd.MM.yyyy");
                    ms.WriteByte((byte)date.Length);
                    ms.Write(ascii.GetBytes(date), 0, date.Length);
                    ms.Write(emptyLogHeader, 0, 20 - date.Length);

                    // Hours and minutes only; the seconds of logTime are dropped.
                    var time = logTime.ToString("HH:mm");
                    ms.WriteByte((byte)time.Length);
                    ms.Write(ascii.GetBytes(time), 0, time.Length);
                    ms.Write(emptyLogHeader, 0, 20 - time.Length);

                    if (addSerialNumber)
                    {
                        // A null serial number, or one longer than 20 characters, makes a write
                        // throw: longer text gives a negative padding count. The catch then logs
                        // the message and the method returns null.
                        ms.WriteByte((byte)serialNumber.Length);
                        ms.Write(ascii.GetBytes(serialNumber), 0, serialNumber.Length);
                        ms.Write(emptyLogHeader, 0, 20 - serialNumber.Length);
                    }

                    ms.Write(log, 0, log.Length);

                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null log, is logged and ends with null instead of a
                // partial array.
                Logger.Error(ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Read the header from log
        /// </summary>
        /// <param name="log"></param>
        /// <returns></returns>
        protected virtual bool ReadHeader(byte[] log)
        {
            // By default the header is read with its serial field; subclasses can override this.
            return ReadHeader(log, true);
        }

        protected bool ReadHeader(byte[] log, bool readSerialNumber)
        {
            try
            {
                // Each field is found by its length byte at 0, 21, 42 or 63, with the text
                // starting one byte later. A zero byte inside the text ends it early.
                var size = log[0];
                var headerIdentifyer = ByteArrayToString(log.Skip(1).Take(size).ToArray());

                // Only the identifier written by AddLogHeader is accepted.
                if (headerIdentifyer != "-1-") return false;

                size = log[21];
                var headerDateString = ByteArrayToString(log.Skip(22).Take(size).ToArray());

                // German culture matches the day.month.year text written by AddLogHeader.
                var ci = System.Globalization.CultureInfo.CreateSpecificCulture("de-DE");
                if (!DateTime.TryParse(headerDateString, ci, System.Globalization.DateTimeStyles.None, out DateTime headerDate)) return false;

                size = log[42];
                // The HH:mm text parses as hours and minutes, so "14:30" adds 14 hours 30 minutes
                // to the date.
                if (!TimeSpan.TryParse(ByteArrayToString(log.Skip(43).Take(size).ToArray()), out TimeSpan headerTime)) return false;

                // Date is assigned before the serial field is read, so a failure while reading the
                // serial still leaves the new Date in place.
                this.Date = headerDate.Add(headerTime);

                if (readSerialNumber)
                {
                    size = log[63];
                    this.SerialNumber = ByteArrayToString(log.Skip(64).Take(size).ToArray());
                }
            }
            catch (Exception)
            {
                // An array too short for one of the offsets throws here and is reported as false.
                return false;
            }

            return true;
        }

        protected bool PrepareLog(byte[] binary)
        {
            // Settings are loaded before the header is parsed, and they stay loaded even when the
            // header is rejected.
            _temperatureScale = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().TemperatureScale;
            _pressureScale = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureScale;
            _compliance = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureThresholdCompliance;
            _alarmThreshold = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureThresholdNfpaAlarm;

            return ReadHeader(binary);
        }

        /// <summary>
        /// Shared by all instances; AddLogHeader uses it to record failures.
        /// </summary>
        protected static readonly NLog.Logger Logger = NLogManager.GetLogger(typeof(TelemetryDB));
    }
}
