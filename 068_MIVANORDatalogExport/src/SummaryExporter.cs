using System.IO;
using System.Linq;

namespace MIVANOR.Datalog.Export
{
    /// <summary>
    /// Writes only totals across all sessions, without any per-session detail.
    /// </summary>
    public class SummaryExporter
    {
        private readonly RecordDatabase<IG1DatalogSession> _database;

        public SummaryExporter(RecordDatabase<IG1DatalogSession> database)
        {
            _database = database;
        }

        public void ExportTo(TextWriter writer)
        {
            // Each line enumerates Sessions() again, so the database is walked four times.
            writer.WriteLine("Number of sessions: {0}", _database.Sessions().Count());
            writer.WriteLine("Number of periodic records: {0}", _database.Sessions().Sum(t => t.AllPeriodics.Count()));
            writer.WriteLine("Number of event records: {0}", _database.Sessions().Sum(t => t.AllEvents.Count()));
            // This line uses the same expression as the total event count, so both lines always
            // print the same number.
            writer.WriteLine("Number of NFPA defined event records: {0}", _database.Sessions().Sum(t => t.AllEvents.Count()));
        }

    }
}
