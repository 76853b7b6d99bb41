/*
 * Defines the Team table: a GUID key, the owning incident, a timestamp and a team system ID. Teams
 * are deleted along with their incident, and no rows are seeded.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class Team : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table { Name = nameof(Team) };

            table.ForeignKeys.Add(new ForeignKey { Name = "FK_Team_Incident", CascadeOnDelete = true, Checked = true, Field = "IncidentID", refTable = "Incident", refColumn = "ID", CascadeOnUpdate = false });

            // Renaming this key to PK_Team would clash with TeamLog's key of that name, since SQL
            // Server needs constraint names unique within a schema.
            table.Indexes.Add(new Index { Columns = new string[] { "ID" }, Directions = new IndexDirection[1], IsClustered = true, IsPrimary = true, IsUnique = true, Name = "PK_Team1" });

            table.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "IncidentID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            table.Columns.Add(new Column { Name = "TeamSystemID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            return table;
        }
    }
}
