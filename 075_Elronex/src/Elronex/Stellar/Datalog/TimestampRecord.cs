namespace Elronex.Stellar.Datalog
{
    using System;

    public class TimestampRecord
    {
        private readonly DateTime timeStamp;
        private readonly TimeSpan intervalTick;

        public TimestampRecord(DateTime stamp, TimeSpan timeBetweenIntervals)
        {
            this.timeStamp = stamp;
            this.intervalTick = timeBetweenIntervals;
        }

        /// <summary>
        /// Example: a 30-second interval and 4 ticks give the stamp plus 120 seconds. Tick 0 is the
        /// stamp itself.
        /// </summary>
        public DateTime GetDateTimeFromTick(int ticks)
        {
            double totalSeconds = this.intervalTick.TotalSeconds * ticks;
            TimeSpan span = TimeSpan.FromSeconds(totalSeconds);
            return this.timeStamp.Add(span);
        }

        public override bool Equals(object obj)
        {
            // If parameter is null, or if the type of obj is not exactly the object type,
            // return false.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            // Safe to cast to a TimeStamp because the types are the exact match.
            var other = obj as TimestampRecord;
            if (other == null)
                return false;

            return other.timeStamp == this.timeStamp && other.intervalTick == this.intervalTick;
        }

        /// <summary>
        /// Mixes the same two fields that Equals compares, so equal records hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.timeStamp.GetHashCode() ^ intervalTick.GetHashCode();
        }
    }
}
