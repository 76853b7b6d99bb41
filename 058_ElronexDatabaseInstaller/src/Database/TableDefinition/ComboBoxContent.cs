/*
 * Describes the ComboBoxContent table, whose rows carry a name, a value and an integer sequence
 * under a GUID key. GetDefinition returns a new Table with a non-unique index on Name, the
 * clustered primary key and four columns, and no seed rows.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
  public class ComboBoxContent : ITableDefinition
  {
    public Table GetDefinition()
    {
      Table table = new Table { Name = "ComboBoxContent" };

      // IsUnique is false, so many rows may share one Name and the index gathers them; Sequence
      // and Value are not part of this index.
      table.Indexes.Add(
        new Index
        {
          Name = "IX_ComboBoxContent",
          IsUnique = false,
          Columns = new string[]
          {
            "Name"
          },
          Directions = new IndexDirection[1]
        });

      table.Indexes.Add(
        new Index
        {
          Name = "PK_ComboBoxContent",
          IsUnique = true,
          IsPrimary = true,
          IsClustered = true,
          Columns = new string[]
          {
            "ID"
          },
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
          Name = "Name",
          DbType = SqlDataType.NVarChar,
          MaxLength = 250,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });
      table.Columns.Add(
        new Column
        {
          Name = "Value",
          DbType = SqlDataType.NVarChar,
          MaxLength = 250,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });
      table.Columns.Add(
        new Column
        {
          Name = "Sequence",
          DbType = SqlDataType.Int,
          MaxLength = 4,
          Precision = 10,
          Scale = 0,
        });

      return table;
    }
  }
}
