/*
 * Parses a raw log in stages. SyncHeaderIndexer gives block start positions, RecordIndexer yields
 * the records inside each block, and ParseRecord files each record into a RecordDatabase by its
 * type id. After Process groups the records into raw sessions, BuildDatabase passes each one to
 * the subclass's CreateDeviceSpecificSession to get the final typed sessions. Debug_Build stops
 * after grouping and returns the raw database.
 */
using System.Linq;

namespace MIVANOR.Datalog
{
    public abstract class RecordProcessor<T> where T : ISession
    {
        private const ushort EventRecordTypeId = 222;
        private const ushort ConfigRecordTypeId = 86;
        private const ushort PeriodicRecordTypeId = 221;
        /// <summary>
        /// Offset of the payload within a record: the preamble, length, CRC, postamble and type id
        /// take the first eight bytes.
        /// </summary>
        private const int DataStartIndex = 8;

        private readonly byte[] _log;

        protected abstract T CreateDeviceSpecificSession(RawSession session);

        protected RecordProcessor(byte[] log)
        {
            _log = log;
        }

        /// <summary>
        /// Counts what SyncHeaderIndexer reports, without parsing any records.
        /// </summary>
        public int Debug_BlockHeaderCount()
        {
            var syncIndexer = new SyncHeaderIndexer();
            var indices = syncIndexer.Indexes(_log);
            return indices.Count();
        }

        public RecordDatabase Debug_Build()
        {
            var database = new RecordDatabase();

            var syncIndexer = new SyncHeaderIndexer();
            var indices = syncIndexer.Indexes(_log);

            foreach (var blockIndex in indices)
            {
                var recordIndexer = new RecordIndexer();

                var recordIndices = recordIndexer.RecordIndices(blockIndex, _log);

                foreach (var recordIndex in recordIndices)
                {
                    ParseRecord(recordIndex, _log, database);
                }
            }

            // Process must come after all blocks are parsed, because configurations are matched to
            // sessions across the whole log.
            database.Process();

            return database;
        }

        public RecordDatabase<T> BuildDatabase()
        {
            var database = new RecordDatabase();

            var syncIndexer = new SyncHeaderIndexer();
            var indices = syncIndexer.Indexes(_log);

            foreach (var blockIndex in indices)
            {
                // A fresh indexer for each block; each block is walked from its own start.
                var recordIndexer = new RecordIndexer();

                var recordIndices = recordIndexer.RecordIndices(blockIndex, _log);

                foreach (var recordIndex in recordIndices)
                {
                    ParseRecord(recordIndex, _log, database);
                }
            }

            database.Process();

            // Sessions keep the raw database's order, which is the order their IDs first appeared.
            var datalogDatabase = new RecordDatabase<T>();
            foreach (var session in database.Sessions())
            {
                var deviceSession = CreateDeviceSpecificSession(session);
                datalogDatabase.AddSession(deviceSession);
            }            
            return datalogDatabase;
        }

        /// <summary>
        /// Records with any other type id are skipped without error.
        /// </summary>
        private void ParseRecord(RecordIndex index, byte[] bytes, RecordDatabase database)
        {
            if (index.Header.TypeId == EventRecordTypeId)
            {
                var datalogEvent = ParseEventRecord(index, bytes);
                database.AddEvent(datalogEvent);
            }
            else if (index.Header.TypeId == ConfigRecordTypeId)
            {
                var config = ParseConfigRecord(index, bytes);
                database.AddConfig(config);
            }
            else if (index.Header.TypeId == PeriodicRecordTypeId)
            {
                var periodic = ParsePeriodicRecord(index, bytes);
                database.AddPeriodic(periodic);
            }
        }

        private ELRONEX.Datalog.DatalogConfig ParseConfigRecord(RecordIndex index, byte[] bytes)
        {
            // The payload starts eight bytes in, and its length is the record length minus those
            // bytes. Example: an 18-byte record at offset 100 gives a 10-byte payload starting at
            // offset 108.
            var start = (int)index.StartIndex + DataStartIndex;
            var length = (int)index.Length - DataStartIndex;

            var config = ELRONEX.Datalog.DatalogConfig.ParseDatalogConfig(bytes, start, length);
            return config;
        }

        private ELRONEX.Datalog.DatalogEvent ParseEventRecord(RecordIndex index, byte[] bytes)
        {
            var start = (int)index.StartIndex + DataStartIndex;
            var length = (int)index.Length - DataStartIndex;

            var datalogEvent = ELRONEX.Datalog.DatalogEvent.ParseDatalogEvent(bytes, start, length);
            return datalogEvent;
        }

        private ELRONEX.Datalog.DatalogPeriodic ParsePeriodicRecord(RecordIndex index, byte[] bytes)
        {
            var start = (int) index.StartIndex + DataStartIndex;
            var length = (int) index.Length - DataStartIndex;

            var periodic = ELRONEX.Datalog.DatalogPeriodic.ParseDatalogPeriodic(bytes, start, length);
            return periodic;
        }
    }
}
