/*
 * Describes the IncidentConnection table. Its clustered primary key is NodeID rather than an ID
 * column, so it holds at most one row per node, each with a TimeStamp and a WhoSavesThis GUID.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class IncidentConnection : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "IncidentConnection" };
            retTable.Indexes.Add(new Index
            {
                Name = "PK_IncidentConnection",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "NodeID" },
                Directions = new IndexDirection[1],
            });
            retTable.Columns.Add(new Column { Name = "NodeID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            retTable.Columns.Add(new Column { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            // WhoSavesThis is a GUID with no Nullable flag and no foreign key, so this definition
            // does not check its value against any other table.
            retTable.Columns.Add(new Column { Name = "WhoSavesThis", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });

            return retTable;
        }
    }
}
