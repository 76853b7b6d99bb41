/*
 * Describes the FilterSetting table, whose rows tie a named filter with a small-integer type, an
 * optional description and a binary FilterObject to a user. GetDefinition returns a new Table with
 * a link to User, the clustered primary key and six columns, and no seed rows.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
  public class FilterSetting : ITableDefinition
  {
    public Table GetDefinition()
    {
      Table table = new Table { Name = "FilterSetting" };

      // UserId is not marked nullable, so every row names a user, but this key sets Checked to
      // false, as DatalogRecord's key does.
      table.ForeignKeys.Add(
        new ForeignKey
        {
          Name = "FK_FilterSetting_User",
          Field = "UserId",
          refTable = "User",
          refColumn = "ID",
          Checked = false,
          CascadeOnDelete = false,
          CascadeOnUpdate = false,
        });

      // The key is named PK_FilterSettings, in the plural, while the table is FilterSetting, so
      // anything that finds the constraint by name must use this spelling.
      table.Indexes.Add(
        new Index
        {
          Name = "PK_FilterSettings",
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
          Name = "FilterType",
          DbType = SqlDataType.SmallInt,
          MaxLength = 2,
          Precision = 5,
          Scale = 0,
        });

      // FilterName uses Latin1_General_CI_AS, while FilterDesc and the other tables use
      // SQL_Latin1_General_CP1_CI_AS. Both are case-insensitive, but comparing columns of the two
      // collations directly needs an explicit COLLATE.
      table.Columns.Add(
        new Column
        {
          Name = "FilterName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 50,
          Precision = 0,
          Scale = 0,
          Collation = "Latin1_General_CI_AS"
        });

      table.Columns.Add(
        new Column
        {
          Name = "FilterDesc",
          DbType = SqlDataType.NVarChar,
          MaxLength = 500,
          Precision = 0,
          Scale = 0,
          Nullable = true,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });

      table.Columns.Add(
        new Column
        {
          Name = "UserId",
          DbType = SqlDataType.UniqueIdentifier,
          MaxLength = 16,
          Precision = 0,
          Scale = 0,
        });

      table.Columns.Add(
        new Column
        {
          Name = "FilterObject",
          DbType = SqlDataType.VarBinaryMax,
          MaxLength = -1,
          Precision = 0,
          Scale = 0,
        });

      return table;
    }
  }
}
