/*
 * Builds the description of the AlphaBase table and returns it from GetDefinition, the
 * ITableDefinition method, as a Table object. The Table holds the table's columns, a clustered
 * primary key on ID and one foreign key to Incident.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class AlphaBase : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table table = new Table() { Name = "AlphaBase" };

            // Checked and CascadeOnDelete together mean that each row here must name an existing
            // Incident. Deleting that Incident removes its AlphaBase rows, and that delete
            // cascades on to their AlphaBaseLog rows.
            table.ForeignKeys.Add(new ForeignKey() { Name = "FK_AlphaBase_Incident", Field = "IncidentID", refTable = "Incident", refColumn = "ID", Checked = true, CascadeOnDelete = true, CascadeOnUpdate = false });
            table.Indexes.Add(new Index()
            {
                Name = "PK_AlphaBaseData",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,

                Columns = new string[] { "ID" },
                Directions = new IndexDirection[] { IndexDirection.Ascending }
            });

            // MaxLength follows SQL Server's storage sizes: 16 bytes for uniqueidentifier, 4 for
            // int with precision 10, and 1 for bit.
            table.Columns.Add(new Column() { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            table.Columns.Add(new Column() { Name = "IncidentID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            table.Columns.Add(new Column() { Name = "AlphaBaseSystemID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            // SQL_Latin1_General_CP1_CI_AS compares case-insensitively and accent-sensitively, so
            // "ab12" and "AB12" count as the same serial number.
            table.Columns.Add(new Column() { Name = "SerialNumber", DbType = SqlDataType.NVarChar, MaxLength = 50, Precision = 0, Scale = 0, Collation = "SQL_Latin1_General_CP1_CI_AS" });
            table.Columns.Add(new Column() { Name = "USBSerialNumber", DbType = SqlDataType.NVarChar, MaxLength = 50, Precision = 0, Scale = 0, Collation = "SQL_Latin1_General_CP1_CI_AS" });
            table.Columns.Add(new Column() { Name = "Name", DbType = SqlDataType.NVarChar, MaxLength = 250, Precision = 0, Scale = 0, Collation = "SQL_Latin1_General_CP1_CI_AS" });
            table.Columns.Add(new Column() { Name = "FirmwareMajor", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "FirmwareMinor", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "IsVirtual", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0 });
            
            return table;
        }
    }
}
