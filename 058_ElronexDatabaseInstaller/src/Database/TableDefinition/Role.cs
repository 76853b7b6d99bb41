/*
 * Describes the Role table, with a GUID key and a Name, and seeds a single Admin role.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class Role : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "Role" };
            retTable.Indexes.Add(new Index
            {
                Name = "PK_Role",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });

            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            retTable.Columns.Add(new Column
            {
                Name = "Name",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });

            // The seed format is ID;Name. The ID ...0001 matches the Person seed row's ID, but no
            // foreign key here links the two tables.
            retTable.Data.Add("00000000-0000-0000-0000-000000000001;Admin");
            return retTable;
        }
    }
}
