/*
 * Defines the User table and seeds the Admin account with ID ...01 for person ...01. The GUID ID
 * is the clustered key, user names are kept unique by a separate index, and deleting a person
 * deletes their user.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class User : ITableDefinition
    {
        public Table GetDefinition()
        {
            var table = new Table { Name = nameof(User) };

            table.ForeignKeys.Add(new ForeignKey { Name = "FK_User_Person", CascadeOnDelete = true, Checked = true, Field = "PersonID", refTable = "Person", refColumn = "ID", CascadeOnUpdate = false });

            // IX_User doesn't set IsClustered, so the clustering stays with PK_User. Under the CI
            // collation, names that differ only in case count as duplicates.
            table.Indexes.Add(new Index { Columns = new string[] { "UserName" }, Directions = new IndexDirection[1], IsUnique = true, Name = "IX_User" });
            table.Indexes.Add(new Index { Columns = new string[] { "ID" }, Directions = new IndexDirection[1], IsClustered = true, IsPrimary = true, IsUnique = true, Name = "PK_User" });

            table.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "PersonID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16 });
            table.Columns.Add(new Column { Name = "UserName", DbType = SqlDataType.NVarChar, MaxLength = 250, Collation = "SQL_Latin1_General_CP1_CI_AS" });
            table.Columns.Add(new Column { Name = "Password", DbType = SqlDataType.NVarChar, MaxLength = 250, Collation = "SQL_Latin1_General_CP1_CI_AS", DefaultName = "DF_User_Password", HasDefault = true, Default = "" });
            // VarBinaryMax with MaxLength -1 holds an image of any size. The column is marked
            // Nullable, so a user may have no image.
            table.Columns.Add(new Column { Name = "UserImage", DbType = SqlDataType.VarBinaryMax, MaxLength = -1, Nullable = true });

            // Fields follow the column order ID;PersonID;UserName;Password;UserImage, and the
            // empty last field stands for UserImage.
            table.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000001;Admin;Q0vgIrgaGoljkjhvoass7w==;");

            return table;
        }
    }
}
