/*
 * Entity for one stored datalog recording, keyed by a Guid that the constructor generates, so
 * every new instance already has its key before it is added. The constructor sets the name and id
 * text fields to empty strings and AlarmState to zero, which fits the mapping that marks those
 * columns as required; SerialNumber, LogType, the start and end times, BottleSizeId and the
 * Datalog bytes are left for the caller to set.
 */
using System;

namespace Elronex.AlphaService.Database.Models
{
    public class DatalogRecord : IDbEntityWithID
    {
        public DatalogRecord()
        {
            ID = Guid.NewGuid();
            SCBAName = string.Empty;
            SessionNumber = string.Empty;
            AlarmState = 0;
            UserID = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            AssignmentName = string.Empty;
            TaskName = string.Empty;
            DepartmentID = string.Empty;
            StationID = string.Empty;
        }

        public Guid ID { get; set; }
        /// <summary>
        /// Nullable, and mapped as an optional column, so a record can be stored without a bottle
        /// size.
        /// </summary>
        public Guid? BottleSizeId { get; set; }
        public DatalogType LogType { get; set; }

        public DateTime StartOfRecord { get; set; }
        public DateTime EndOfRecord { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// For G1 records, parses SerialNumber as a decimal unsigned integer and shows it as eight
        /// uppercase hex digits, e.g. "255" becomes "000000FF"; a non-numeric or out-of-range value
        /// throws here. Other log types return SerialNumber unchanged. Having no setter, it is not
        /// mapped to a column.
        /// </summary>
        public string DisplayedSerialNumber
        {
            get
            {
                if (LogType == DatalogType.G1)
                    return uint.Parse(SerialNumber).ToString("X8");
                return SerialNumber;
            }
        }

        public string SCBAName { get; set; }

        public string SessionNumber { get; set; }

        public long AlarmState { get; set; }

        public string UserID { get; set; }

        public string FirstName { get; set; }
        public string LastName { get; set; }

        public string AssignmentName { get; set; }
        public string TaskName { get; set; }

        public string DepartmentID { get; set; }

        public string StationID { get; set; }

        public byte[] Datalog { get; set; }
    }
}
