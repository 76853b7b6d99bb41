/*
 * Assigns each gas record in a partition a time: the partition's timestamp plus ticks times its
 * interval. The tick count rises before the time is computed, and only for records whose
 * RequiresIncrement is true. Example: with a 60-second interval, the first incrementing record
 * gets the timestamp plus one minute.
 */
namespace Elronex.Stellar.Datalog
{
    using System.Collections.Generic;
    using System;

    public class TimestampProcess
    {
        public IEnumerable<LogEntry> InflateTimestampsFromPartition(LogPartition partition)
        {
            // there should only be one per partition
            TimestampRecord timestamp = partition.GetTimeStamp();
            int ticks = 0;
            
            var records = partition.GetRecords();
            foreach (GasRecord2 record in records)
            {               
                if (record.RequiresIncrement())
                {
                    ticks++;
                }

                DateTime timeStampPerGasRecord = timestamp.GetDateTimeFromTick(ticks);
                var wrapper = new LogEntry(timeStampPerGasRecord, record);
                yield return wrapper;
            }
         }        
    }
}
