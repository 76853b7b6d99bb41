/*
 * Describes the DatalogRecord table, one row per recorded log. Each row holds a log type, a start
 * time and an optional end time, device, session and person details as text, an alarm-state number
 * and the log itself as binary. GetDefinition builds a new Table and adds an optional link to
 * BottleSize, the clustered primary key and seventeen columns, then returns it without seed rows.
 * Each of the ten text columns declares a named default constraint.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
  public class DatalogRecord : ITableDefinition
  {
    public Table GetDefinition()
    {
      Table table = new Table { Name = "DatalogRecord" };

      // Checked is false here, unlike BottleSize's own key to BottleStandard. BottleSizeId is
      // nullable, so a record does not have to name a bottle size.
      table.ForeignKeys.Add(
        new ForeignKey
        {
          Name = "FK_DatalogRecord_BottleSize",
          Field = "BottleSizeId",
          refTable = "BottleSize",
          refColumn = "ID",
          Checked = false,
          CascadeOnDelete = false,
          CascadeOnUpdate = false,
        });

      table.Indexes.Add(
        new Index
        {
          Name = "PK_DatalogRecord",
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
          Name = "BottleSizeId",
          DbType = SqlDataType.UniqueIdentifier,
          MaxLength = 16,
          Precision = 0,
          Scale = 0,
          Nullable = true
        });

      // LogType is a plain int; this definition declares no lookup table or foreign key for it.
      table.Columns.Add(
        new Column
        {
          Name = "LogType",
          DbType = SqlDataType.Int,
          MaxLength = 4,
          Precision = 10,
          Scale = 0,
        });

      table.Columns.Add(
        new Column
        {
          Name = "StartOfRecord",
          DbType = SqlDataType.DateTime,
          MaxLength = 8,
          Precision = 23,
          Scale = 3,
        });

      // EndOfRecord is nullable while StartOfRecord is not, so a row can hold a record that has no
      // end time yet.
      table.Columns.Add(
        new Column
        {
          Name = "EndOfRecord",
          DbType = SqlDataType.DateTime,
          MaxLength = 8,
          Precision = 23,
          Nullable = true,
          Scale = 3,
        });

      // From here on each text column pairs HasDefault with a Default and a DefaultName of the
      // form DF_DatalogRecord_<column>. SQL Server constraint names must be unique within a
      // schema, so these names cannot be reused by another table's defaults.
      table.Columns.Add(
        new Column
        {
          Name = "SerialNumber",
          DbType = SqlDataType.NVarChar,
          MaxLength = 50,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          HasDefault = true,
          Default = "",
          DefaultName = "DF_DatalogRecord_SerialNumber"
        });

      table.Columns.Add(
        new Column
        {
          Name = "SCBAName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 250,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          HasDefault = true,
          Default = "",
          DefaultName = "DF_DatalogRecord_SCBAName"
        });

      table.Columns.Add(
        new Column
        {
          Name = "SessionNumber",
          DbType = SqlDataType.NVarChar,
          MaxLength = 50,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          HasDefault = true,
          Default = "",
          DefaultName = "DF_DatalogRecord_SessionNumber"
        });

      // AlarmState is bigint, 8 bytes with 19 digits of precision, and unlike the text columns
      // around it has no default.
      table.Columns.Add(
        new Column
        {
          Name = "AlarmState",
          DbType = SqlDataType.BigInt,
          MaxLength = 8,
          Precision = 19,
          Scale = 0,
        });

      table.Columns.Add(
        new Column
        {
          Name = "UserID",
          DbType = SqlDataType.NVarChar,
          MaxLength = 250,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          HasDefault = true,
          Default = "",
          DefaultName = "DF_DatalogRecord_UserID"
        });

      table.Columns.Add(
        new Column
        {
          Name = "FirstName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 250,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          HasDefault = true,
          Default = "",
          DefaultName = "DF_DatalogRecord_FirstName"
        });

      table.Columns.Add(
        new Column
        {
          Name = "LastName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 250,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          HasDefault = true,
          Default = "",
          DefaultName = "DF_DatalogRecord_LastName"
        });

      table.Columns.Add(
        new Column
        {
          Name = "AssignmentName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 250,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          HasDefault = true,
          Default = "",
          DefaultName = "DF_DatalogRecord_AssignmentName"
        });

      table.Columns.Add(
        new Column
        {
          Name = "TaskName",
          DbType = SqlDataType.NVarChar,
          MaxLength = 250,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          HasDefault = true,
          Default = "",
          DefaultName = "DF_DatalogRecord_TaskName"
        });

      // DepartmentID and StationID are stored as text, not as GUIDs, and StationID has the same
      // 140-character width as G1Department.StationID.
      table.Columns.Add(
        new Column
        {
          Name = "DepartmentID",
          DbType = SqlDataType.NVarChar,
          MaxLength = 250,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          HasDefault = true,
          Default = "",
          DefaultName = "DF_DatalogRecord_DepartmentId"
        });

      table.Columns.Add(
        new Column
        {
          Name = "StationID",
          DbType = SqlDataType.NVarChar,
          MaxLength = 140,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
          HasDefault = true,
          Default = "",
          DefaultName = "DF_DatalogRecord_StationId"
        });

      // Datalog holds the log as varbinary(max); MaxLength -1 stands for max, not a byte count.
      table.Columns.Add(
        new Column
        {
          Name = "Datalog",
          DbType = SqlDataType.VarBinaryMax,
          MaxLength = -1,
          Precision = 0,
          Scale = 0,
        });

      return table;
    }
  }
}
