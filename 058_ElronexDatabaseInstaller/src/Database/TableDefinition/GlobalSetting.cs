/*
 * Describes the GlobalSetting key/value table and seeds it with default settings, plus one row
 * that records the schema's migration version. The three public constants supply that row's ID,
 * key and value, and they give other code the same values that the seed writes. Each seed string
 * lists ID, Category, Key and Value separated by semicolons, in the order the columns are added.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class GlobalSetting : ITableDefinition
    {
        public const string DatabaseMigrationVersionName = "DatabaseMigrationVersion";
        public const string DatabaseMigrationVersionId = "10000001-1001-1001-1001-100000000001";
        /// <summary>
        /// This number is written into the version row's Value column. Value is an NVarChar column,
        /// so the row holds the text 1.
        /// </summary>
        public const int DatabaseMigrationVersion = 1;

        public Table GetDefinition()
        {
            Table retTable = new Table { Name = "GlobalSetting" };
            retTable.Indexes.Add(new Index
            {
                Name = "PK_GlobalSetting",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,
                Columns = new[] { "ID" },
                Directions = new IndexDirection[1],
            });

            retTable.Columns.Add(new Column { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            // Category is an int with no Nullable flag, and every seed row sets it to 0.
            retTable.Columns.Add(new Column
            {
                Name = "Category",
                DbType = SqlDataType.Int,
                MaxLength = 4,
                Precision = 10,
                Scale = 0
            });
            // Key is not declared unique. Only ID identifies a row, so each seed row has to bring a
            // key of its own.
            retTable.Columns.Add(new Column
            {
                Name = "Key",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });
            retTable.Columns.Add(new Column
            {
                Name = "Value",
                DbType = SqlDataType.NVarChar,
                MaxLength = 250,
                Precision = 0,
                Scale = 0,
                Collation = "SQL_Latin1_General_CP1_CI_AS"
            });

            // Seed IDs count upward in hexadecimal from ...01 to ...0B, so the tenth and eleventh
            // defaults use A and B. Numeric and boolean defaults such as 10 and false are stored
            // as text, because Value is NVarChar.
            retTable.Data.Add("00000000-0000-0000-0000-000000000001;0;TemperatureScale;Celsius");
            retTable.Data.Add("00000000-0000-0000-0000-000000000002;0;PressureScale;Bar");
            retTable.Data.Add("00000000-0000-0000-0000-000000000003;0;PressureDropPerMinute;10");
            retTable.Data.Add("00000000-0000-0000-0000-000000000004;0;ThresholdValueForPressureAlarm;60");
            retTable.Data.Add("00000000-0000-0000-0000-000000000005;0;MinuteForRemaingTimeAlarm;10");
            retTable.Data.Add("00000000-0000-0000-0000-000000000006;0;IsSingleEvacuationEnabled;false");
            retTable.Data.Add("00000000-0000-0000-0000-000000000007;0;TelemetryMiddlePressureThreshold;100");
            retTable.Data.Add("00000000-0000-0000-0000-000000000008;0;TelemetryLowPressureThreshold;60");
            retTable.Data.Add("00000000-0000-0000-0000-000000000009;0;DisplayTimerType;TimerCountDown");
            retTable.Data.Add("00000000-0000-0000-0000-00000000000A;0;PressureThresholdNfpaAlarm;High");
            retTable.Data.Add("00000000-0000-0000-0000-00000000000B;0;PressureThresholdCompliance;En");
            // The interpolation produces
            // 10000001-1001-1001-1001-100000000001;0;DatabaseMigrationVersion;1, whose ID lies
            // outside the ...01 to ...0B run used above.
            retTable.Data.Add($"{DatabaseMigrationVersionId};0;{DatabaseMigrationVersionName};{DatabaseMigrationVersion}");
            return retTable;
        }
    }
}
