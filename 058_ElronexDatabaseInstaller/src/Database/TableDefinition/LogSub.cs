/*
 * Describes the LogSub table, whose child rows of Log each carry an integer LogValueType and an
 * NVarCharMax Value. LogID references Log.ID through a checked foreign key that cascades on
 * delete. Deleting a Log row therefore deletes all of its LogSub rows, and one Log row may own any
 * number of them.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class LogSub : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "LogSub" };
            retTable.ForeignKeys.Add(new ForeignKey
            {
                Name = "FK_LogSub_Log",
                Field = "LogID",
                refTable = "Log",
                refColumn = "ID",
                Checked = true,
                CascadeOnDelete = true,
                CascadeOnUpdate = false
            });
            // Only ID is indexed in this definition. LogID, the column the cascade follows, has no
            // index of its own here.
            retTable.Indexes.Add(new Index
            {
                Name = "PK_LogSub",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });

            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            retTable.Columns.Add(new Column { Name = "LogID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            // LogValueType is an int with no Nullable flag. This schema does not define what its
            // values mean.
            retTable.Columns.Add(new Column { Name = "LogValueType", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            retTable.Columns.Add(new Column
            {
                Name = "Value",
                DbType = SqlDataType.NVarCharMax,
                MaxLength = -1,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });

            return retTable;
        }
    }
}
