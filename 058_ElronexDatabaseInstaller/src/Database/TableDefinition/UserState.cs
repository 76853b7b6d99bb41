/*
 * Defines UserState, a lookup of seven user state flags with fixed GUIDs ...01 to ...07, each
 * named by a resource key. UserStateUser seeds rows by these IDs, so renumbering them would break
 * those rows.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class UserState : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table { Name = nameof(UserState) };
            
            table.Indexes.Add(new Index { Columns = new string[] { "ID" }, Directions = new IndexDirection[1], IsClustered = true, IsPrimary = true, IsUnique = true, Name = "PK_UserStatus" });

            table.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            // The 50-character limit covers the longest seeded key,
            // IsAllowedToLoginWithoutPassword, at 31 characters.
            table.Columns.Add(new Column { Name = "ResourceKey", DbType = SqlDataType.NVarChar, MaxLength = 50, Collation = "SQL_Latin1_General_CP1_CI_AS" });

            table.Data.Add("00000000-0000-0000-0000-000000000001;IsDeactivated");
            table.Data.Add("00000000-0000-0000-0000-000000000002;IsAllowedToChangePassword");
            table.Data.Add("00000000-0000-0000-0000-000000000003;IsAllowedToLoginWithoutPassword");
            table.Data.Add("00000000-0000-0000-0000-000000000004;IsChangeOfPasswordRequired");
            table.Data.Add("00000000-0000-0000-0000-000000000005;IsAllowedToChangeUser");
            table.Data.Add("00000000-0000-0000-0000-000000000006;IsAdministrator");
            table.Data.Add("00000000-0000-0000-0000-000000000007;IsA2Controller");
            return table;
        }
    }
}
