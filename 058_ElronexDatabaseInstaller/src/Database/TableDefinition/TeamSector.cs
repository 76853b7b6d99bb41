/*
 * Defines TeamSector, which assigns teams to sectors at a timestamp. Rows are keyed by their own
 * GUID, so the same team-sector pair can occur in several rows.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class TeamSector : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table { Name = nameof(TeamSector) };

            // Neither key cascades, so a Sector or Team still assigned here can't be deleted, not
            // even through the cascade from its Incident. These rows must be removed before either
            // parent.
            table.ForeignKeys.Add(new ForeignKey { Name = "FK_TeamSector_Sector", CascadeOnDelete = false, Checked = true, Field = "SectorID", refTable = "Sector", refColumn = "ID", CascadeOnUpdate = false });
            table.ForeignKeys.Add(new ForeignKey { Name = "FK_TeamSector_Team", CascadeOnDelete = false, Checked = true, Field = "TeamID", refTable = "Team", refColumn = "ID", CascadeOnUpdate = false });

            table.Indexes.Add(new Index { Columns = new string[] { "ID" }, Directions = new IndexDirection[1], IsClustered = true, IsPrimary = true, IsUnique = true, Name = "PK_TeamSector" });

            table.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "TeamID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "SectorID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            return table;
        }
    }
}
