/*
 * Describes the G1Department table, a GUID key with a required 140-character Identifier and an
 * optional StationID. GetDefinition returns a new Table with the clustered primary key and these
 * three columns, and no seed rows.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
  public class G1Department : ITableDefinition
  {
    public Table GetDefinition()
    {
      Table table = new Table { Name = "G1Department" };

      table.Indexes.Add(
        new Index
        {
          Name = "PK_G1Department",
          IsUnique = true,
          IsPrimary = true,
          IsClustered = true,
          Columns = new string[] { "ID" },
          Directions = new IndexDirection[1]
        });

      // G1Personnel.DepartmentID refers to this ID through FK_G1Personnel_G1Department, which sets
      // Checked true.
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
          Name = "Identifier",
          DbType = SqlDataType.NVarChar,
          MaxLength = 140,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });

      table.Columns.Add(
        new Column
        {
          Name = "StationID",
          DbType = SqlDataType.NVarChar,
          MaxLength = 140,
          Precision = 0,
          Scale = 0,
          Nullable = true,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });

      return table;
    }
  }
}
