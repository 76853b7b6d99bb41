/*
 * Defines per-user settings as rows of an integer Key and a text Value, and seeds two rows for
 * user ...01. CustomData.SetCustomData clears these rows and writes its own for the chosen install
 * language.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class UserSetting : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table { Name = nameof(UserSetting) };

            table.ForeignKeys.Add(new ForeignKey { Name = "FK_UserSetting_User", CascadeOnDelete = true, Checked = true, Field = "UserID", refTable = "User", refColumn = "ID", CascadeOnUpdate = false });

            table.Indexes.Add(new Index { Columns = new string[] { "ID" }, Directions = new IndexDirection[1], IsClustered = true, IsPrimary = true, IsUnique = true, Name = "PK_UserSetting" });

            table.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "UserID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            // Key is a plain Int, so the meaning of each number comes from the code that reads it.
            // The seeds use 0 and 1.
            table.Columns.Add(new Column { Name = "Key", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10 });
            table.Columns.Add(new Column { Name = "Value", DbType = SqlDataType.NVarChar, MaxLength = 250, Collation = "SQL_Latin1_General_CP1_CI_AS" });

            // Fields are ID;UserID;Key;Value. The en-US value here is the same one the en case of
            // SetCustomData writes.
            table.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000001;0;en-US");  // Language
            table.Data.Add("00000000-0000-0000-0000-000000000002;00000000-0000-0000-0000-000000000001;1;0");
            return table;
        }
    }
}
