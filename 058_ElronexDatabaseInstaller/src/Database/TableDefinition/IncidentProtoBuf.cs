/*
 * Describes the IncidentProtoBuf table, which stores a binary TelemetryState payload per row,
 * keyed by its own GUID ID. IncidentID points to Incident.ID through a checked key that cascades
 * on delete, so removing an incident removes its rows here. Indexes on TimeStamp, IncidentID and
 * SourceIncidentID support lookups by time, by owning incident and by source incident.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class IncidentProtoBuf : ITableDefinition
    {


        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "IncidentProtoBuf" };
            // Unlike in IncidentData, this key sits on a separate IncidentID column rather than on
            // the primary key, which lets many rows point to one incident.
            retTable.ForeignKeys.Add(new ForeignKey
            {
                Name = "FK_IncidentProtoBuf_Incident",
                Field = "IncidentID",
                refTable = "Incident",
                refColumn = "ID",
                Checked = true,
                CascadeOnDelete = true,
                CascadeOnUpdate = false
            });

            retTable.Indexes.Add(new Index
            {
                Name = "PK_IncidentProtoBuf",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });
            // SourceIncidentID is nullable and has no foreign key, so it may hold an ID that
            // matches no Incident row. Its index explicitly sets IsUnique to false.
            retTable.Indexes.Add(new Index
            {
                Name = "IX_SourceIncidentID",
                IsUnique = false,
                Columns = new[] { "SourceIncidentID" },
                Directions = new IndexDirection[1],
            });
            retTable.Indexes.Add(new Index
            {
                Name = "IX_IncidentProtoBuf_TimeStamp",
                Columns = new[] { "TimeStamp" },
                Directions = new IndexDirection[1],
            });
            retTable.Indexes.Add(new Index
            {
                Name = "IX_IncidentProtoBuf_IncidentID",
                Columns = new[] { "IncidentID" },
                Directions = new IndexDirection[1],
            });

            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            retTable.Columns.Add(new Column { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            // SendToCloudAt is nullable, so a row can exist before this time is set. TimeStamp,
            // just above it, is not flagged Nullable.
            retTable.Columns.Add(new Column { Name = "SendToCloudAt", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3, Nullable = true });
            retTable.Columns.Add(new Column { Name = "IncidentID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            retTable.Columns.Add(new Column
            {
                Name = "TelemetryState",
                DbType = SqlDataType.VarBinaryMax,
                MaxLength = -1,
                Precision = 0,
                Scale = 0
            });
            retTable.Columns.Add(new Column { Name = "NodeID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0, Nullable = true });
            // TelemetryStateHashMd5 is a nullable text column with a MaxLength of 250. This
            // definition does not compute or check it against TelemetryState.
            retTable.Columns.Add(new Column
            {
                Name = "TelemetryStateHashMd5",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Nullable = true,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            retTable.Columns.Add(new Column { Name = "SourceIncidentID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0, Nullable = true });

            return retTable;
        }
    }
}
