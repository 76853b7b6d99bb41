/*
 * Describes the Person table, with a GUID key plus LastName and FirstName, and seeds it with one
 * row.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class Person : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "Person" };
            retTable.Indexes.Add(new Index
            {
                Name = "PK_Person",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });

            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            // Neither name column is flagged Nullable, and each has a MaxLength of 250.
            retTable.Columns.Add(new Column
            {
                Name = "LastName",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            retTable.Columns.Add(new Column
            {
                Name = "FirstName",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });

            // The seed fields follow the column order ID;LastName;FirstName. This row stores Admin
            // in both name columns under ID ...0001, the same ID as the Admin row seeded in Role.
            retTable.Data.Add("00000000-0000-0000-0000-000000000001;Admin;Admin");
            return retTable;
        }
    }
}
