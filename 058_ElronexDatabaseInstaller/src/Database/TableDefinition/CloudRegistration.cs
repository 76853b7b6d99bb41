/*
 * Describes the CloudRegistration table, which pairs a local ID with a cloud ID and stores
 * customer, node and connection details as text. GetDefinition builds a new Table and adds two
 * unique indexes and the clustered primary key, then nine columns. It returns the table with no
 * seed rows, and none of its columns sets Nullable.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
  public class CloudRegistration : ITableDefinition
  {
    public Table GetDefinition()
    {
      Table table = new Table { Name = "CloudRegistration" };

      // LocalID and CloudID each get their own unique index, so neither value can repeat across
      // rows, though one string could appear once as a LocalID and once as a CloudID. Their
      // collation, SQL_Latin1_General_CP1_CI_AS, is case-insensitive, so two IDs that differ only
      // in letter case count as duplicates.
      table.Indexes.Add(
        new Index
        {
          Name = "IX_CRLocalID",
          IsUnique = true,
          Columns = new string[] { "LocalID" },
          Directions = new IndexDirection[1]
        });
      table.Indexes.Add(
        new Index
        {
          Name = "IX_CRCloudID",
          IsUnique = true,
          Columns = new string[] { "CloudID" },
          Directions = new IndexDirection[1]
        });
      table.Indexes.Add(
        new Index
        {
          Name = "PK_CloudRegistration",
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
          Name = "LocalID",
          DbType = SqlDataType.NVarChar,
          MaxLength = 100,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });
      table.Columns.Add(
        new Column
        {
          Name = "CloudID",
          DbType = SqlDataType.NVarChar,
          MaxLength = 100,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });
      // CustomerID has the same 100-character width as LocalID and CloudID but no index, so
      // nothing here keeps it unique.
      table.Columns.Add(
        new Column
        {
          Name = "CustomerID",
          DbType = SqlDataType.NVarChar,
          MaxLength = 100,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });
      table.Columns.Add(
        new Column
        {
          Name = "NodeName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 255,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });
      // CustomerName, IotThingName, IotConnectionString and RestApiConnectionString share the
      // 1024-character limit and are not indexed.
      table.Columns.Add(
        new Column
        {
          Name = "CustomerName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 1024,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });
      table.Columns.Add(
        new Column
        {
          Name = "IotThingName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 1024,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });
      table.Columns.Add(
        new Column
        {
          Name = "IotConnectionString",
          DbType = SqlDataType.NVarChar,
          MaxLength = 1024,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });
      table.Columns.Add(
        new Column
        {
          Name = "RestApiConnectionString",
          DbType = SqlDataType.NVarChar,
          MaxLength = 1024,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });

      return table;
    }
  }
}
