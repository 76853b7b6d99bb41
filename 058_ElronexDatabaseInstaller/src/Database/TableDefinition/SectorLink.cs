/*
 * Defines SectorLink, which ties an AlphaScout to a sector at a timestamp. Each link has its own
 * GUID key and nothing makes the AlphaScout-sector pair unique, so the same pair may be linked
 * several times.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class SectorLink : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table { Name = nameof(SectorLink) };

            // Only the Sector key cascades. Deleting a sector removes its links, while an
            // AlphaScout still linked here can't be deleted until those links are gone.
            table.ForeignKeys.Add(new ForeignKey { Name = "FK_SectorLink_AlphaScout1", CascadeOnDelete = false, Checked = true, Field = "AlphaScoutID", refTable = "AlphaScout", refColumn = "ID", CascadeOnUpdate = false });
            table.ForeignKeys.Add(new ForeignKey { Name = "FK_SectorLink_Sector", CascadeOnDelete = true, Checked = true, Field = "SectorID", refTable = "Sector", refColumn = "ID", CascadeOnUpdate = false });

            table.Indexes.Add(new Index { Columns = new string[] { "ID" }, Directions = new IndexDirection[1], IsClustered = true, IsPrimary = true, IsUnique = true, Name = "PK_SectorLink_1" });

            table.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "AlphaScoutID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            table.Columns.Add(new Column { Name = "SectorID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            return table;
        }
    }
}
