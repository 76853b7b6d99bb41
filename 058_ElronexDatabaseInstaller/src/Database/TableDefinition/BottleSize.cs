/*
 * Builds the description of the BottleSize table, which holds an ID primary key, a link to a
 * BottleStandard row, a display name and one volume given in two units, plus three seed rows.
 * GetDefinition creates a new Table on each call. It registers the foreign key, the clustered
 * primary key index and the five columns, then appends the seed rows as semicolon-separated
 * strings and returns the object.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
    public class BottleSize : ITableDefinition
    {
        public Table GetDefinition()
        {
            Table table = new Table { Name = "BottleSize" };

            // Checked is true here, unlike the key in DatalogRecord. All three seed rows below
            // point at BottleStandard ID ...0002, which is one of the rows BottleStandard seeds.
            table.ForeignKeys.Add(
                new ForeignKey
                {
                    Name = "FK_BottleSize_BottleStandard",
                    Field = "BottleStandardID",
                    refTable = "BottleStandard",
                    refColumn = "ID",
                    Checked = true,
                    CascadeOnDelete = false,
                    CascadeOnUpdate = false
                });

            // Directions gets a one-element array, one slot for the single key column, left at the
            // enum's default value.
            table.Indexes.Add(
                new Index
                {
                    Name = "PK_BottleSize",
                    IsUnique = true,
                    IsPrimary = true,
                    IsClustered = true,
                    Columns = new string[] { "ID" },
                    Directions = new IndexDirection[1]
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
                    Name = "BottleStandardID",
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

            // Float with precision 53 is SQL Server's 8-byte double form, which is why MaxLength
            // is 8.
            table.Columns.Add(
                new Column
                {
                    Name = "VolumeCubicFeet",
                    DbType = SqlDataType.Float,
                    MaxLength = 8,
                    Precision = 53,
                    Scale = 0,
                });

            table.Columns.Add(
                new Column
                {
                    Name = "VolumeLiter",
                    DbType = SqlDataType.Float,
                    MaxLength = 8,
                    Precision = 53,
                    Scale = 0,
                });

            // Fields follow the order in which the columns are added: ID, BottleStandardID, Name,
            // VolumeCubicFeet, VolumeLiter. The two volume fields agree at about 28.3168 liters
            // per cubic foot, e.g. 45 × 28.3168 ≈ 1274.26 and 66 × 28.3168 ≈ 1868.91, so editing
            // one without the other breaks that agreement.
            table.Data.Add("00000000-0000-0000-0000-000000000001;00000000-0000-0000-0000-000000000002;2216/4500/5500 (30 min);45;1274.26");
            table.Data.Add("00000000-0000-0000-0000-000000000002;00000000-0000-0000-0000-000000000002;4500/5500 (45 min);66;1868.91");
            table.Data.Add("00000000-0000-0000-0000-000000000003;00000000-0000-0000-0000-000000000002;4500/5500 (60 min);88;2491.88");

            return table;
        }
    }
}
