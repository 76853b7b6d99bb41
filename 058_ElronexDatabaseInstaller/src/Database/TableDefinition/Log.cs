/*
 * Describes the Log table. Each row holds a TimeStamp, a UserName, a NameOfSetting and the
 * OldValue and NewValue text. LogSub rows reference Log.ID and are removed along with their Log
 * row through a cascading delete.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class Log : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "Log" };
            // The primary key constraint is named PK_ChangeLog, which does not follow the table
            // name, so anything that refers to it by name must use this string.
            retTable.Indexes.Add(new Index
            {
                Name = "PK_ChangeLog",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });
            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            retTable.Columns.Add(new Column { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            retTable.Columns.Add(new Column
            {
                Name = "UserName",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            retTable.Columns.Add(new Column
            {
                Name = "NameOfSetting",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            // OldValue and NewValue have a MaxLength of 250 and are not flagged Nullable, whereas
            // LogSub.Value is NVarCharMax with no fixed length.
            retTable.Columns.Add(new Column
            {
                Name = "OldValue",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            retTable.Columns.Add(new Column
            {
                Name = "NewValue",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });

            return retTable;
        }
    }
}
