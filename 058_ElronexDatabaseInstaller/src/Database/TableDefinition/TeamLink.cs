/*
 * Defines TeamLink, which links an AlphaScout to a team at a timestamp. Like SectorLink, each row
 * has its own GUID key, so one AlphaScout-team pair may appear in several rows.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class TeamLink : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table { Name = nameof(TeamLink) };

            // Deleting a team cascades to its links, but this AlphaScout key doesn't cascade. An
            // AlphaScout with links here therefore can't be deleted until they are removed.
            table.ForeignKeys.Add(new ForeignKey { Name = "FK_TeamLink_AlphaScout", CascadeOnDelete = false, Checked = true, Field = "AlphaScoutID", refTable = "AlphaScout", refColumn = "ID", CascadeOnUpdate = false });
            table.ForeignKeys.Add(new ForeignKey { Name = "FK_TeamLink_Team", CascadeOnDelete = true, Checked = true, Field = "TeamID", refTable = "Team", refColumn = "ID", CascadeOnUpdate = false });

            table.Indexes.Add(new Index { Columns = new string[] { "ID" }, Directions = new IndexDirection[1], IsClustered = true, IsPrimary = true, IsUnique = true, Name = "PK_TeamLink" });

            table.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "AlphaScoutID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            table.Columns.Add(new Column { Name = "TeamID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });

            return table;
        }
    }
}
