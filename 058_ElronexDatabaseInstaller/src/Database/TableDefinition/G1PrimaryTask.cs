/*
 * Builds the schema for the G1PrimaryTask table as a Table object: a GUID ID as the clustered
 * primary key, a nullable integer Type and an Identifier text column, with no seed rows.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class G1PrimaryTask : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "G1PrimaryTask" };
            // Directions holds one element for each entry in Columns, left at the enum's default
            // value; IncidentLink's two-column index uses a two-element array the same way.
            retTable.Indexes.Add(new Index
            {
                Name = "PK_G1PrimaryTask",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });

            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            retTable.Columns.Add(new Column
            {
                Name = "Type",
                DbType = SqlDataType.Int,
                MaxLength = 4,
                Precision = 10,
                Scale = 0,
                Nullable = true,
            });
            // Identifier is not flagged Nullable, unlike Type. Its collation,
            // SQL_Latin1_General_CP1_CI_AS, compares case-insensitively and accent-sensitively.
            retTable.Columns.Add(new Column
            {
                Name = "Identifier",
                DbType = SqlDataType.NVarChar,
                MaxLength = 140,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });

            return retTable;
        }
    }
}
