/*
 * Defines the Sector table: a GUID key, the owning incident, a timestamp and a sector system ID.
 * It seeds no rows.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class Sector : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table { Name = nameof(Sector) };

            // Cascade on delete removes an incident's sectors along with it. Field must match the
            // column name added below, InicidentID, character for character.
            table.ForeignKeys.Add(new ForeignKey { Name = "FK_Sector_Incident", CascadeOnDelete = true, Checked = true, Field = "InicidentID", refTable = "Incident", refColumn = "ID", CascadeOnUpdate = false });

            table.Indexes.Add(new Index { Columns = new string[] { "ID" }, Directions = new IndexDirection[1], IsClustered = true, IsPrimary = true, IsUnique = true, Name = "PK_Sector" });

            table.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "InicidentID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            // MaxLength 8, precision 23 and scale 3 describe SQL Server datetime, which rounds
            // times to steps of .000, .003 or .007 seconds.
            table.Columns.Add(new Column { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            table.Columns.Add(new Column { Name = "SectorSystemID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            return table;
        }
    }
}
