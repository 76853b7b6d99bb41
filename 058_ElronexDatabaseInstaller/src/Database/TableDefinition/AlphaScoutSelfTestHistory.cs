/*
 * Describes AlphaScoutSelfTestHistory, a record of self-test results keyed by ID. It declares no
 * foreign keys, so no constraint deletes its rows together with an incident or a scout.
 * GetDefinition returns the Table.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class AlphaScoutSelfTestHistory : ITableDefinition
    {
        public Table GetDefinition()
        {
            var tabel = new Table() { Name = "AlphaScoutSelfTestHistory" };

            tabel.Indexes.Add(new Index()
            {
                Name = "PK_AlphaScoutSelfTestHistory",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,

                Columns = new string[] { "ID" },
                Directions = new IndexDirection[] { IndexDirection.Ascending }
            });

            tabel.Columns.Add(new Column() { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            tabel.Columns.Add(new Column() { Name = "PerformedAt", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            // Latin1_General_CI_AS is a Windows collation, unlike the SQL_Latin1_General_CP1_CI_AS
            // used by the other tables, so comparing ScoutSerialNumber with those columns can need
            // an explicit COLLATE.
            tabel.Columns.Add(new Column() { Name = "ScoutSerialNumber", DbType = SqlDataType.NVarChar, MaxLength = 20, Precision = 0, Scale = 0, Collation = "Latin1_General_CI_AS" });
            // An insert that omits TestSuccessful stores 0, and DefaultName gives the default
            // constraint a fixed name.
            tabel.Columns.Add(new Column() { Name = "TestSuccessful", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0, HasDefault = true, Default = "0", DefaultName = "DF_AlphaScoutSelfTestHistory_TestSuccessful" });

            return tabel;
        }
    }
}
