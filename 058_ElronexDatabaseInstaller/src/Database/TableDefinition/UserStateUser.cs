/*
 * Defines UserStateUser, which assigns UserState flags to users, and gives the seeded Admin user
 * ...01 three of them. Deleting a user cascades to that user's rows here.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class UserStateUser : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table { Name = nameof(UserStateUser) };

            table.ForeignKeys.Add(new ForeignKey { Name = "FK_UserStateUser_User", CascadeOnDelete = true, Checked = true, Field = "UserID", refTable = "User", refColumn = "ID", CascadeOnUpdate = false });
            table.ForeignKeys.Add(new ForeignKey { Name = "FK_UserStateUser_UserState", Checked = true, Field = "UserStateID", refTable = "UserState", refColumn = "ID", CascadeOnUpdate = false });

            // The composite key puts UserStateID before UserID, so rows are stored grouped by
            // state, and a user can hold each state only once.
            table.Indexes.Add(new Index { Columns = new string[] { "UserStateID", "UserID" }, Directions = new IndexDirection[2], IsClustered = true, IsPrimary = true, IsUnique = true, Name = "PK_UserStateUser_1" });

            table.Columns.Add(new Column { Name = "UserStateID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "UserID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });

            // Fields are UserStateID;UserID. The first GUID must be one of the seven UserState
            // IDs, or the checked foreign key rejects the row.
            table.Data.Add("00000000-0000-0000-0000-000000000002;00000000-0000-0000-0000-000000000001"); // IsAllowedToChangePassword
            table.Data.Add("00000000-0000-0000-0000-000000000005;00000000-0000-0000-0000-000000000001"); // IsAllowedToChangeUser
            table.Data.Add("00000000-0000-0000-0000-000000000006;00000000-0000-0000-0000-000000000001"); // IsAdministrator

            return table;
        }
    }
}
