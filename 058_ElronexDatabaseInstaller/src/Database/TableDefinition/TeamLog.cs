/*
 * Defines TeamLog, timestamped records of a team's name, mission, order, location, description and
 * active flag. A cascading key deletes them along with their team, and no rows are seeded.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class TeamLog : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table { Name = nameof(TeamLog) };

            table.ForeignKeys.Add(new ForeignKey { Name = "FK_TeamLog_Team", CascadeOnDelete = true, Checked = true, Field = "TeamID", refTable = "Team", refColumn = "ID", CascadeOnUpdate = false });

            // This key holds the name PK_Team, which is why Team's own key must use a different
            // name such as PK_Team1. Two constraints sharing a name would make table creation
            // fail.
            table.Indexes.Add(new Index { Columns = new string[] { "ID" }, Directions = new IndexDirection[1], IsClustered = true, IsPrimary = true, IsUnique = true, Name = "PK_Team" });

            table.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "TeamID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            table.Columns.Add(new Column { Name = "Name", DbType = SqlDataType.NVarChar, MaxLength = 250, Collation = "SQL_Latin1_General_CP1_CI_AS" });
            // Mission, TeamOrder and Location each allow at most 250 characters, like Name.
            table.Columns.Add(new Column { Name = "Mission", DbType = SqlDataType.NVarChar, MaxLength = 250, Collation = "SQL_Latin1_General_CP1_CI_AS" });
            table.Columns.Add(new Column { Name = "TeamOrder", DbType = SqlDataType.NVarChar, MaxLength = 250, Collation = "SQL_Latin1_General_CP1_CI_AS" });
            table.Columns.Add(new Column { Name = "Location", DbType = SqlDataType.NVarChar, MaxLength = 250, Collation = "SQL_Latin1_General_CP1_CI_AS" });
            // NVarCharMax with MaxLength -1 maps to nvarchar(max), which holds up to 2 GB of text,
            // unlike the 250-character fields above.
            table.Columns.Add(new Column { Name = "Description", DbType = SqlDataType.NVarCharMax, MaxLength = -1, Collation = "SQL_Latin1_General_CP1_CI_AS" });
            table.Columns.Add(new Column { Name = "IsActive", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1 });

            return table;
        }
    }
}
