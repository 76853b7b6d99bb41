/*
 * Defines SectorLog, timestamped records per sector holding a name and an active flag. A cascading
 * key deletes them along with their sector, and no rows are seeded.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class SectorLog : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table { Name = nameof(SectorLog) };

            table.ForeignKeys.Add(new ForeignKey { Name = "FK_SectorLog_Sector", CascadeOnDelete = true, Checked = true, Field = "SectorID", refTable = "Sector", refColumn = "ID", CascadeOnUpdate = false });

            table.Indexes.Add(new Index { Columns = new string[] { "ID" }, Directions = new IndexDirection[1], IsClustered = true, IsPrimary = true, IsUnique = true, Name = "PK_SectorLog" });

            table.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "SectorID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            // NVarChar length 250 counts characters. The CI_AS collation makes name comparisons
            // ignore case but respect accents.
            table.Columns.Add(new Column { Name = "Name", DbType = SqlDataType.NVarChar, MaxLength = 250, Collation = "SQL_Latin1_General_CP1_CI_AS" });
            // A Bit column holding the active flag as 0 or 1.
            table.Columns.Add(new Column { Name = "IsActive", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1 });
            return table;
        }
    }
}
