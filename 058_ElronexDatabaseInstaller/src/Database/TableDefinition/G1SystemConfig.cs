/*
 * Describes the G1SystemConfig table, keyed by a GUID ID. It pairs a TagName with an optional
 * free-text Description and a ProtoBytes binary column that is not flagged Nullable. No seed rows
 * are added.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class G1SystemConfig : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "G1SystemConfig" };
            retTable.Indexes.Add(new Index
            {
                Name = "PK_G1SystemConfig",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });

            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            // TagName is not declared unique, so nothing in this definition stops two rows from
            // sharing a tag.
            retTable.Columns.Add(new Column
            {
                Name = "TagName",
                DbType = SqlDataType.NVarChar,
                MaxLength = 140,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            // A MaxLength of -1 is how SQL Server reports the MAX size of NVarCharMax and
            // VarBinaryMax columns, so Description and ProtoBytes get no fixed length here.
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
            retTable.Columns.Add(new Column { Name = "ProtoBytes", DbType = SqlDataType.VarBinaryMax, MaxLength = -1, Precision = 0, Scale = 0 });

            return retTable;
        }
    }
}
