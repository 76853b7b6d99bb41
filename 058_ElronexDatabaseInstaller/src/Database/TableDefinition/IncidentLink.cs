/*
 * Describes the IncidentLink table, which records pairs of incidents as a master ID and a detail
 * ID, with each row keyed by its own GUID. Three non-primary indexes cover lookups by master, by
 * detail and by the master/detail pair.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class IncidentLink : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "IncidentLink" };
            retTable.Indexes.Add(new Index
            {
                Name = "PK_IncidentLink",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });
            retTable.Indexes.Add(new Index
            {
                Name = "IX_MasterIncidentID",
                Columns = new[] { "MasterIncidentID" },
                Directions = new IndexDirection[1],
            });
            retTable.Indexes.Add(new Index
            {
                Name = "IX_DetailIncidentID",
                Columns = new[] { "DetailIncidentID" },
                Directions = new IndexDirection[1],
            });
            // Directions has two elements here, one for each column of the composite index.
            // IsUnique is not set on this pair index, unlike the primary key.
            retTable.Indexes.Add(new Index
            {
                Name = "IX_MasterDetail",
                Columns = new[] { "MasterIncidentID", "DetailIncidentID" },
                Directions = new IndexDirection[2],
            });
            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            // No foreign key ties MasterIncidentID or DetailIncidentID to Incident, so deleting an
            // incident does not touch its link rows.
            retTable.Columns.Add(new Column { Name = "MasterIncidentID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            retTable.Columns.Add(new Column { Name = "DetailIncidentID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });

            return retTable;

        }
    }
}
