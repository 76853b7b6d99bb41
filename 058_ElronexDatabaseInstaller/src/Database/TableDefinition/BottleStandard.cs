/*
 * Describes the BottleStandard lookup table, an ID primary key and a 50-character name, and seeds
 * it with three rows; GetDefinition builds and returns a new Table on each call.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class BottleStandard : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table table = new Table { Name = "BottleStandard" };

            table.Indexes.Add(
                new Index
                {
                    Name = "PK_BottleStandard",
                    IsUnique = true,
                    IsPrimary = true,
                    IsClustered = true,
                    Columns = new string[] { "ID" },
                    Directions = new IndexDirection[1],
                });

            table.Columns.Add(
                new Column
                {
                    Name = "ID",
                    DbType = SqlDataType.UniqueIdentifier,
                    MaxLength = 16,
                    Precision = 0,
                    Scale = 0,
                });

            table.Columns.Add(
                new Column
                {
                    Name = "Name",
                    DbType = SqlDataType.NVarChar,
                    MaxLength = 50,
                    Precision = 0,
                    Scale = 0,
                    Collation = "SQL_Latin1_General_CP1_CI_AS"
                });

            // Rows are ID;Name in column order. These fixed IDs are what
            // BottleSize.BottleStandardID refers to, and every BottleSize seed row uses ...0002,
            // the NFPA row, so changing that ID here leaves those rows pointing at nothing.
            table.Data.Add("00000000-0000-0000-0000-000000000001;EN");
            table.Data.Add("00000000-0000-0000-0000-000000000002;NFPA");
            table.Data.Add("00000000-0000-0000-0000-000000000003;NIOSH");

            return table;
        }
    }
}
