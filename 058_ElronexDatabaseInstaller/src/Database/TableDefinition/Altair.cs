/*
 * Describes the Altair table, whose rows link an Incident and an AlphaScout by their IDs and carry
 * an int serial number. GetDefinition adds both foreign keys and a clustered primary key on ID,
 * then returns the Table.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class Altair : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table table = new Table()
            {
                Name = "Altair",
            };

            // Only the Incident key cascades. A cascade from AlphaScout as well would give
            // Incident two delete paths to Altair. Because this key does not cascade, a scout
            // cannot be deleted directly while an Altair row still references it.
            table.ForeignKeys.Add(new ForeignKey() { Name = "FK_Altair_AlphaScout", Field = "AlphaScoutID", refTable = "AlphaScout", refColumn = "ID", Checked = true, CascadeOnDelete = false, CascadeOnUpdate = false });
            table.ForeignKeys.Add(new ForeignKey() { Name = "FK_AltairData_Incident", Field = "IncidentID", refTable = "Incident", refColumn = "ID", Checked = true, CascadeOnDelete = true, CascadeOnUpdate = false });

            table.Indexes.Add(new Index()
            {
                Name = "PK_AltairData",
                IsUnique = true,
                IsPrimary = true,
                IsClustered = true,

                Columns = new string[] { "ID" },
                Directions = new IndexDirection[] { IndexDirection.Ascending }
            });

            table.Columns.Add(new Column() { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            table.Columns.Add(new Column() { Name = "IncidentID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
            table.Columns.Add(new Column() { Name = "SerialNumber", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
            table.Columns.Add(new Column() { Name = "AlphaScoutID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });

            return table;
        }
    }
}
