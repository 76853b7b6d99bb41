/*
 * Defines UserRole, the link between users and roles, and seeds the Admin user ...01 into role
 * ...01. Deleting a user drops their role links, while a role still assigned here can't be
 * deleted.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class UserRole : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table { Name = nameof(UserRole) };

            table.ForeignKeys.Add(new ForeignKey { Name = "FK_UserRole_Role", Field = "RoleID", refTable = "Role", refColumn = "ID", Checked = true, CascadeOnDelete = false, CascadeOnUpdate = false });
            table.ForeignKeys.Add(new ForeignKey { Name = "FK_UserRole_User", CascadeOnDelete = true, Checked = true, Field = "UserID", refTable = "User", refColumn = "ID", CascadeOnUpdate = false });

            // The clustered composite key is UserID then RoleID, so a user holds each role once
            // and rows are stored grouped by user.
            table.Indexes.Add(new Index { Columns = new string[] { "UserID", "RoleID" }, Directions = new IndexDirection[2], IsClustered = true, IsPrimary = true, IsUnique = true, Name = "PK_UserRole" });

            table.Columns.Add(new Column { Name = "UserID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "RoleID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });

            table.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000001");

            return table;
        }
    }
}
