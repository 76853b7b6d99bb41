/*
 * Defines the RoleRight link table, which pairs role IDs with right IDs, and seeds role ...01 with
 * rights ...01 through ...06. Both foreign keys are checked with no cascade, so a Role or Right
 * still listed here can't be deleted until its links are removed first.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class RoleRight : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table { Name = nameof(RoleRight) };

            table.ForeignKeys.Add(new ForeignKey { Name = "FK_RoleRight_Rights", Field = "RightID", refTable = "Right", refColumn = "ID", Checked = true, CascadeOnDelete = false, CascadeOnUpdate = false });
            table.ForeignKeys.Add(new ForeignKey { Name = "FK_RoleRight_Role", Field = "RoleID", refTable = "Role", refColumn = "ID", Checked = true, CascadeOnDelete = false, CascadeOnUpdate = false });

            // The primary key spans RoleID then RightID, so each role-right pair may occur once.
            // Directions holds one default entry per key column.
            table.Indexes.Add(new Index { Columns = new string[] { "RoleID", "RightID" }, Directions = new IndexDirection[2], IsPrimary = true, IsUnique = true, Name = "PK_RoleRight" });

            table.Columns.Add(new Column { Name = "RoleID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "RightID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });

            // Each row is RoleID;RightID. Granting another right to role ...01 means adding a row
            // whose pair isn't already listed, since a repeated pair breaks the composite key's
            // uniqueness.
            table.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000001");
            table.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000002");
            table.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000003");
            table.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000004");
            table.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000005");
            table.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000006");

            return table;
        }
    }
}
