/*
 * Describes the Incident table, which IncidentData and IncidentProtoBuf reference through foreign
 * keys that cascade on delete, so removing an incident also removes those child rows. Besides the
 * GUID key, it holds three datetime columns, two secondary indexes for lookups by time, a creator
 * name and a privacy flag.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class Incident : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "Incident" };
            retTable.Indexes.Add(new Index
            {
                Name = "PK_Incident",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });
            // TimeStamp and EndedAt each get their own index. Neither index sets IsUnique, unlike
            // the primary key above.
            retTable.Indexes.Add(new Index
            {
                Name = "IX_Incident_TimeStamp",
                Columns = new[] { "TimeStamp" },
                Directions = new IndexDirection[1],
            });
            retTable.Indexes.Add(new Index
            {
                Name = "IX_Incident_EndedAt",
                Columns = new[] { "EndedAt" },
                Directions = new IndexDirection[1],
            });

            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            // DateTime with MaxLength 8, precision 23 and scale 3 matches SQL Server's datetime
            // type, which rounds time to about 1/300 of a second.
            retTable.Columns.Add(new Column { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            retTable.Columns.Add(new Column { Name = "StartedAt", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            // EndedAt is the only nullable time column, so a row can be stored before an end time
            // is known.
            retTable.Columns.Add(new Column { Name = "EndedAt", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3, Nullable = true });
            retTable.Columns.Add(new Column
            {
                Name = "CreatedBy",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Nullable = true,
                Collation = "SQL_Latin1_General_CP1_CI_AS",

            });
            // Private is a bit column with a named default, DF_Incident_Private, of 0, so rows
            // inserted without a value get 0.
            retTable.Columns.Add(new Column
            {
                Name = "Private",
                DbType = SqlDataType.Bit,
                MaxLength = 1,
                Precision = 1,
                Scale = 0,
                HasDefault = true,
                Default = "0",
                DefaultName = "DF_Incident_Private"
            });

            return retTable;
        }
    }
}
