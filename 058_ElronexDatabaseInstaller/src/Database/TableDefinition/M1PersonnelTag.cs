/*
 * Describes the M1PersonnelTag table, a GUID key with a required firefighter name and an optional
 * team name, both 140 characters. GetDefinition returns a new Table with the clustered primary key
 * and these three columns, and no seed rows.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
  public class M1PersonnelTag : ITableDefinition
  {
    public Table GetDefinition()
    {
      Table table = new Table { Name = "M1PersonnelTag" };

      table.Indexes.Add(
        new Index
        {
          Name = "PK_M1PersonnelTag",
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
          Name = "FirefighterName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 140,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });
      // TeamName is the only nullable column, and neither text column is indexed or linked to
      // another table.
      table.Columns.Add(
        new Column
        {
          Name = "TeamName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 140,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          Nullable = true
        });

      return table;
    }
  }
}
