using System;
using System.Linq;
using System.Text;
using Elronex.Stellar.Converters;
using Elronex.Stellar.Data;


namespace Elronex.Stellar.Data
{
    /// <summary>
    /// Contains a timestamp for a particular event
    /// </summary>
    public class EventTimeRecord : IRecordable
    {
        /// <summary>
        /// Builds an event time record from a record value
        /// </summary>
        /// <param name="record">Record containing a timestamp</param>
        public static EventTimeRecord New(byte[] record)
        {
            EventTimeRecord returned;
            try
            {
                // Null is passed where the other overload supplies an activation date.
                returned = new EventTimeRecord(){TimeStamp = EventTimeConverter.Convert(record, null), IsValid = true};                
            } catch (DataFormatException)
            {
                // Only DataFormatException is caught. Any other exception from the converter
                // propagates to the caller.
                returned = new EventTimeRecord() {TimeStamp = InvalidTime, IsValid = false};       
            }            
            return returned;
        }

        /// <summary>
        /// Builds an event time record from a record value
        /// </summary>
        /// <param name="record">Record containing a timestamp</param>
        /// <param name="altairActivationDate">Date of Altair activation on Linc</param>
        public static EventTimeRecord New(byte[] record, DateTime altairActivationDate)
        {
            EventTimeRecord returned;
            try
            {
                returned = new EventTimeRecord() { TimeStamp = EventTimeConverter.Convert(record, altairActivationDate), IsValid = true };
            }
            catch (DataFormatException)
            {
                returned = new EventTimeRecord() { TimeStamp = InvalidTime, IsValid = false };
            }
            return returned; 
        }


        bool isValid;
        DateTime ts;

        /// <summary>
        /// Is the event time valid?
        /// </summary>
        public bool IsValid {
            get {
                return isValid;
            }
            set {
                isValid = value;
            }
        }

        /// <summary>
        /// Fixed placeholder for failed conversions. IsValid, not this date, tells a failed record
        /// apart.
        /// </summary>
        static readonly DateTime InvalidTime = new DateTime(1990,1,1,1,1,1);

        /// <summary>
        /// Timestamp contained within the event record
        /// </summary>
        public DateTime TimeStamp {
            get {
                return ts;
            }
            // Public setters let a caller change TimeStamp without changing IsValid.
            set {
                ts = value;
            }
        }

    }
}
