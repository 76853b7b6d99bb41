/*
 * Binds the generic record parser to this session type, so each raw session becomes a
 * G1DatalogSession. The static helpers wrap a fresh parser around a log byte array for full
 * parsing, raw debug parsing or block counting.
 */
using ELRONEX.Datalog;

namespace MIVANOR.Datalog
{
    public class G1RecordProcessor : RecordProcessor<IG1DatalogSession>
    {
        public static RecordDatabase<IG1DatalogSession> ParseLog(byte[] log)
        {
            var parser = new G1RecordProcessor(log);
            return parser.BuildDatabase();
        }

        public static RecordDatabase Debug_ParseLog(byte[] log)
        {
            var parser = new G1RecordProcessor(log);
            return parser.Debug_Build();
        }

        public static int Debug_NumberOfSyncBlocks(byte[] log)
        {
            var parser = new G1RecordProcessor(log);
            return parser.Debug_BlockHeaderCount();
        }

        public G1RecordProcessor(byte[] log) : base(log)
        {
        }

        /// <summary>
        /// Called by BuildDatabase once for each raw session.
        /// </summary>
        protected override IG1DatalogSession CreateDeviceSpecificSession(RawSession session)
        {
            return new G1DatalogSession(session);
        }
    }
}
