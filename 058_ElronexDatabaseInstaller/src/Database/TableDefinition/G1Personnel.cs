/*
 * Describes the G1Personnel table, one row per person. Each row holds an identifier, name parts, a
 * user name, a rank code and name, and optional links to a department, a primary task and a
 * resource assignment. GetDefinition builds a new Table and adds three foreign keys, the clustered
 * primary key and eleven columns, then returns it without seed rows. Apart from ID and Identifier,
 * every column is marked nullable.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
  public class G1Personnel : ITableDefinition
  {
    public Table GetDefinition()
    {
      Table table = new Table { Name = "G1Personnel" };

      // All three keys set Checked true and turn off cascading on delete and update, so a change
      // to a referenced row is not carried over to personnel rows. The three link columns are
      // nullable, so a person can exist without any of these links.
      table.ForeignKeys.Add(
        new ForeignKey
        {
          Name = "FK_G1Personnel_G1Department",
          Field = "DepartmentID",
          refTable = "G1Department",
          refColumn = "ID",
          Checked = true,
          CascadeOnDelete = false,
          CascadeOnUpdate = false,
        });

      table.ForeignKeys.Add(
        new ForeignKey
        {
          Name = "FK_G1Personnel_G1PrimaryTask",
          Field = "TaskID",
          refTable = "G1PrimaryTask",
          refColumn = "ID",
          Checked = true,
          CascadeOnDelete = false,
          CascadeOnUpdate = false,
        });

      // The constraint is named FK_G1Personnel_G1Resource but targets G1ResourceAssignment through
      // AssignmentID, so anything that finds it by name must use this spelling.
      table.ForeignKeys.Add(
        new ForeignKey
        {
          Name = "FK_G1Personnel_G1Resource",
          Field = "AssignmentID",
          refTable = "G1ResourceAssignment",
          refColumn = "ID",
          Checked = true,
          CascadeOnDelete = false,
          CascadeOnUpdate = false,
        });

      table.Indexes.Add(
        new Index
        {
          Name = "PK_G1Personnel",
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
          Name = "DepartmentID",
          DbType = SqlDataType.UniqueIdentifier,
          MaxLength = 16,
          Precision = 0,
          Scale = 0,
          Nullable = true
        });

      table.Columns.Add(
        new Column
        {
          Name = "AssignmentID",
          DbType = SqlDataType.UniqueIdentifier,
          MaxLength = 16,
          Precision = 0,
          Scale = 0,
          Nullable = true
        });

      table.Columns.Add(
        new Column
        {
          Name = "TaskID",
          DbType = SqlDataType.UniqueIdentifier,
          MaxLength = 16,
          Precision = 0,
          Scale = 0,
          Nullable = true
        });

      // RankType is an int code kept beside the free-text RankName, and nothing in this definition
      // ties the two together.
      table.Columns.Add(
        new Column
        {
          Name = "RankType",
          DbType = SqlDataType.Int,
          MaxLength = 4,
          Precision = 10,
          Scale = 0,
          Nullable = true
        });

      // Identifier is required and 140 characters wide, as in G1Department, but it has no index
      // here, so it is not declared unique.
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
          Name = "FirstName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 140,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          Nullable = true
        });

      table.Columns.Add(
        new Column
        {
          Name = "LastName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 140,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          Nullable = true
        });

      table.Columns.Add(
        new Column
        {
          Name = "MiddleName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 140,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          Nullable = true
        });

      table.Columns.Add(
        new Column
        {
          Name = "UserName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 140,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          Nullable = true
        });

      table.Columns.Add(
        new Column
        {
          Name = "RankName",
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
