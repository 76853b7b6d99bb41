/*
 * Describes the LicenseInfo table, keyed by SystemID rather than ID, so it holds one row per
 * system GUID, each with a TimeStamp, an integer LicenseKey and an optional Name.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class LicenseInfo : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "LicenseInfo" };
            // The primary key constraint is named PK_License, not PK_LicenseInfo, so anything that
            // looks it up by name must use this exact string.
            retTable.Indexes.Add(new Index
            {
                Name = "PK_License",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "SystemID" },
                Directions = new IndexDirection[1],
            });

            retTable.Columns.Add(new Column { Name = "SystemID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            retTable.Columns.Add(new Column { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            // LicenseKey is an int (4 bytes, precision 10), not text, and it is not flagged
            // Nullable.
            retTable.Columns.Add(new Column { Name = "LicenseKey", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            retTable.Columns.Add(new Column
            {
                Name = "Name",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Nullable = true,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });

            return retTable;
        }
    }
}
