/*
 * Describes AlphaScoutLog, the per-scout counterpart of AlphaBaseLog. Each row belongs to one
 * AlphaScout row, is typed by an Events row and adds pressure and temperature readings.
 * GetDefinition builds the Table with a clustered primary key on ID and returns it.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class AlphaScoutLog : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table table = new Table() { Name = "AlphaScoutLog" };

            // This key cascades on delete, which ties these rows to their scout: removing an
            // AlphaScout row, or the Incident above it, removes its log rows too.
            table.ForeignKeys.Add(new ForeignKey() { Name = "FK_AlphaScoutLog_AlphaScout", Field = "AlphaScoutID", refTable = "AlphaScout", refColumn = "ID", Checked = true, CascadeOnDelete = true, CascadeOnUpdate = false });
            // Without a cascade, an Events row cannot be deleted while log rows here reference it.
            // Type is bigint, matching the same key in AlphaBaseLog.
            table.ForeignKeys.Add(new ForeignKey() { Name = "FK_AlphaScoutLog_Events", Field = "Type", refTable = "Events", refColumn = "ID", Checked = true, CascadeOnDelete = false, CascadeOnUpdate = false });
            table.Indexes.Add(new Index()
            {
                Name = "PK_AlphaScoutLog",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,

                Columns = new string[] { "ID" },
                Directions = new IndexDirection[] { IndexDirection.Ascending }
            });


            table.Columns.Add(new Column() { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            table.Columns.Add(new Column() { Name = "AlphaScoutID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            // Precision 23 and scale 3 match datetime's text form, yyyy-mm-dd hh:mm:ss.fff. Stored
            // values are rounded to steps of .000, .003 or .007 seconds.
            table.Columns.Add(new Column() { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            table.Columns.Add(new Column() { Name = "Type", DbType = SqlDataType.BigInt, MaxLength = 8, Precision = 19, Scale = 0 });
            table.Columns.Add(new Column() { Name = "Confirmed", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0 });
            table.Columns.Add(new Column() { Name = "Ended", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0 });
            // Pressure and Temperature are numeric(18,2), like the pressure columns of AlphaScout,
            // so a reading of 21.456 is stored as 21.46.
            table.Columns.Add(new Column() { Name = "Pressure", DbType = SqlDataType.Numeric, MaxLength = 9, Precision = 18, Scale = 2 });
            table.Columns.Add(new Column() { Name = "Temperature", DbType = SqlDataType.Numeric, MaxLength = 9, Precision = 18, Scale = 2 });
            table.Columns.Add(new Column() { Name = "Battery", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "Severity", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "UserName", DbType = SqlDataType.NVarChar, MaxLength = 250, Precision = 0, Scale = 0, Collation = "SQL_Latin1_General_CP1_CI_AS" });
            table.Columns.Add(new Column() { Name = "AlarmState", DbType = SqlDataType.BigInt, MaxLength = 8, Precision = 19, Scale = 0 });
            table.Columns.Add(new Column() { Name = "ConfirmedState", DbType = SqlDataType.BigInt, MaxLength = 8, Precision = 19, Scale = 0 });
            
            return table;
        }
    }
}
