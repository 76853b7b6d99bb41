/*
 * Describes the CloudBuffer table, whose rows hold a session ID, an optional integer message ID, a
 * timestamp, a topic string and binary content under a GUID key. GetDefinition builds a new Table
 * and adds three lookup indexes and the clustered primary key, then the six columns. It returns
 * the table without seed data.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
  public class CloudBuffer : ITableDefinition
  {
    public Table GetDefinition()
    {
      Table table = new Table { Name = "CloudBuffer" };

      // IsUnique is not set on this index or the next two, unlike the primary key. Indexes name
      // their columns only as strings, so renaming SessionID, MqttMessageId or TimeStamp below
      // means renaming them here as well.
      table.Indexes.Add(
        new Index
        {
          Name = "IX_SessionID",
          Columns = new string[] { "SessionID" },
          Directions = new IndexDirection[1]
        });

      table.Indexes.Add(
        new Index
        {
          Name = "IX_MqttMessageId",
          Columns = new string[] { "MqttMessageId" },
          Directions = new IndexDirection[1]
        });

      table.Indexes.Add(
        new Index
        {
          Name = "IX_TimeStamp",
          Columns = new string[] { "TimeStamp" },
          Directions = new IndexDirection[1]
        });

      table.Indexes.Add(
        new Index
        {
          Name = "PK_CloudBuffer",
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
          Name = "SessionID",
          DbType = SqlDataType.UniqueIdentifier,
          MaxLength = 16,
          Precision = 0,
          Scale = 0,
        });
      // This is the only nullable column in the table, so a row may lack a message ID while still
      // being covered by IX_MqttMessageId.
      table.Columns.Add(
        new Column
        {
          Name = "MqttMessageId",
          Nullable = true,
          DbType = SqlDataType.Int,
          MaxLength = 4,
          Precision = 10,
          Scale = 0,
        });
      // Precision 23 and scale 3 describe SQL Server's 8-byte datetime, which keeps three
      // fractional-second digits.
      table.Columns.Add(
        new Column
        {
          Name = "TimeStamp",
          DbType = SqlDataType.DateTime,
          MaxLength = 8,
          Precision = 23,
          Scale = 3,
        });
      table.Columns.Add(
        new Column
        {
          Name = "Topic",
          DbType = SqlDataType.NVarChar,
          MaxLength = 2048,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS"
        });
      // MaxLength -1 is the varbinary(max) form, where -1 stands for max rather than a byte count.
      table.Columns.Add(
        new Column
        {
          Name = "Content",
          DbType = SqlDataType.VarBinaryMax,
          MaxLength = -1,
          Precision = 0,
          Scale = 0,
        });

      return table;
    }
  }
}
