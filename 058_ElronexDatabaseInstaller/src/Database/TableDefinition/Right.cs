/*
 * Describes the Right table, with a GUID key and a Name text column, and seeds six rows whose Name
 * holds a sentence describing the right.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class Right : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "Right" };
            // The primary key constraint is named PK_Rights, in the plural, unlike the table name.
            retTable.Indexes.Add(new Index
            {
                Name = "PK_Rights",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });

            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            // Name has a MaxLength of 100 and a named default, DF_Rights_Name, of an empty string.
            // The longest seeded text, at 63 characters, fits within that limit.
            retTable.Columns.Add(new Column
            {
                Name = "Name",
                DbType = SqlDataType.NVarChar,
                MaxLength = 100,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS",
                HasDefault = true,
                Default = "",
                DefaultName = "DF_Rights_Name"
            });

            // Each string is ID;Name, with IDs running from ...0001 to ...0006. The same low IDs
            // also appear in other tables' seeds, which works because each table has its own
            // primary key.
            retTable.Data.Add("00000000-0000-0000-0000-000000000001;Allows a user to add a new data set");
            retTable.Data.Add("00000000-0000-0000-0000-000000000002;Allows a user to print data sets");
            retTable.Data.Add("00000000-0000-0000-0000-000000000003;Allows a user to delete existing data sets");
            retTable.Data.Add("00000000-0000-0000-0000-000000000004;Allows a user to change existing data sets");
            retTable.Data.Add("00000000-0000-0000-0000-000000000005;Edit user defined lists and store data inside of dropdown lists");
            retTable.Data.Add("00000000-0000-0000-0000-000000000006;Allows a user to generally access a module");

            return retTable;
        }
    }
}
