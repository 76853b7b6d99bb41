/*
 * Describes the M1SystemConfig table, with the same columns, types and lengths as G1SystemConfig:
 * a GUID key, a TagName, an optional Description and a binary ProtoBytes payload. No seed rows are
 * added.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class M1SystemConfig : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "M1SystemConfig" };
            retTable.Indexes.Add(new Index
            {
                Name = "PK_M1SystemConfig",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });

            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            // TagName is not declared unique, so two rows may share a tag.
            retTable.Columns.Add(new Column
            {
                Name = "TagName",
                DbType = SqlDataType.NVarChar,
                MaxLength = 140,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            // A MaxLength of -1 is SQL Server's report for the MAX size of NVarCharMax and
            // VarBinaryMax, so Description and ProtoBytes have no fixed length here.
            retTable.Columns.Add(new Column
            {
                Name = "Description",
                DbType = SqlDataType.NVarCharMax,
                MaxLength = -1,
                Precision = 0,
                Scale = 0,
                Nullable = true,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            // ProtoBytes is not flagged Nullable, unlike Description, so every row is expected to
            // carry a payload.
            retTable.Columns.Add(new Column { Name = "ProtoBytes", DbType = SqlDataType.VarBinaryMax, MaxLength = -1, Precision = 0, Scale = 0 });

            return retTable;
        }
    }
}
