using System.Collections.Generic;
using System.Diagnostics;

namespace Elronex.Database.Installer
{
    /// <summary>
    /// Metadata of a table for the installer framework.
    /// </summary>
    [DebuggerDisplay("Name = {Name}")]
    public class Table
    {
        /// <summary>
        /// Name of the table.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// List of the fields of the table.
        /// </summary>
        public List<Column> Columns { get; set; }

        /// <summary>
        /// List of all indexes on this table.
        /// </summary>
        public List<Index> Indexes { get; set; }

        /// <summary>
        /// List of all foreign keys on this table.
        /// </summary>
        public List<ForeignKey> ForeignKeys { get; set; }

        /// <summary>
        /// Data to populate in the installation.
        /// </summary>
        public List<string> Data { get; set; }

        /// <summary>
        /// Whether the table needs to be recreated during an update (if a column's type
        /// changes, etc.).
        /// </summary>
        public bool RequiresRecreation { get; set; }

        /// <summary>
        /// All lists start empty rather than null, so callers can add columns, indexes, keys and
        /// seed rows to them straight away.
        /// </summary>
        public Table()
        {
            Name = string.Empty;
            Columns = new List<Column>();
            Indexes = new List<Index>();
            ForeignKeys = new List<ForeignKey>();
            // Data holds the seed rows that are inserted when the table is installed.
            Data = new List<string>();
            // The table is assumed to be usable in place unless a caller sets this flag to request
            // recreation.
            RequiresRecreation = false;
        }
    }
}
