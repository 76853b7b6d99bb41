/*
 * Describes AlphaBaseLog, a table of log rows in which each row belongs to one AlphaBase row and
 * is typed by a row of Events. GetDefinition builds the Table with a clustered primary key on ID
 * and returns it.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class AlphaBaseLog : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table table = new Table() { Name = "AlphaBaseLog" };

            // Because this key cascades on delete, removing an AlphaBase row, directly or through
            // its Incident, also removes all of its log rows.
            table.ForeignKeys.Add(new ForeignKey() { Name = "FK_AlphaBaseLog_AlphaBase", Field = "AlphaBaseID", refTable = "AlphaBase", refColumn = "ID", Checked = true, CascadeOnDelete = true, CascadeOnUpdate = false });
            // This key does not cascade, so an Events row cannot be deleted while log rows still
            // point at it. Type is bigint, so Events.ID has to be bigint too, because a foreign
            // key needs matching column types.
            table.ForeignKeys.Add(new ForeignKey() { Name = "FK_AlphaBaseLog_Events", Field = "Type", refTable = "Events", refColumn = "ID", Checked = true, CascadeOnDelete = false, CascadeOnUpdate = false });
            table.Indexes.Add(new Index()
            {
                Name = "PK_AlphaBaseLog",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,

                Columns = new string[] { "ID" },
                Directions = new IndexDirection[] { IndexDirection.Ascending }
            });


            table.Columns.Add(new Column() { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            table.Columns.Add(new Column() { Name = "AlphaBaseID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            // Precision 23 and scale 3 describe datetime's text form, yyyy-mm-dd hh:mm:ss.fff,
            // which is 23 characters with three fraction digits. The value is stored in 8 bytes.
            table.Columns.Add(new Column() { Name = "TimeStamp", DbType = SqlDataType.DateTime, MaxLength = 8, Precision = 23, Scale = 3 });
            table.Columns.Add(new Column() { Name = "Type", DbType = SqlDataType.BigInt, MaxLength = 8, Precision = 19, Scale = 0 });
            // Confirmed and Ended are bit columns, so each holds 0 or 1.
            table.Columns.Add(new Column() { Name = "Confirmed", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0 });
            table.Columns.Add(new Column() { Name = "Ended", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0 });
            table.Columns.Add(new Column() { Name = "Severity", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "Battery", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "UserName", DbType = SqlDataType.NVarChar, MaxLength = 250, Precision = 0, Scale = 0, Collation = "SQL_Latin1_General_CP1_CI_AS" });
            table.Columns.Add(new Column() { Name = "AlarmState", DbType = SqlDataType.BigInt, MaxLength = 8, Precision = 19, Scale = 0 });
            table.Columns.Add(new Column() { Name = "ConfirmedState", DbType = SqlDataType.BigInt, MaxLength = 8, Precision = 19, Scale = 0 });
            
            return table;
        }
    }
}
