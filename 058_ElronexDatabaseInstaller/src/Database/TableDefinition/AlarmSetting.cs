/*
 * Builds the description of the AlarmSetting table: a clustered unique primary key on ID, eleven
 * columns and twelve seed rows. Each seed row is one semicolon-separated string whose fields
 * follow the order in which the columns are added. Most columns are bit flags in pairs: a setting,
 * then a CanModify flag for that setting.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{

  public class AlarmSetting :ITableDefinition
  {
    /// <summary>
    /// Creates a new table object on each call and does not touch a database.
    /// </summary>
    public Table GetDefinition()
    {
      var result = new Table() { Name = "AlarmSetting" };

      // The primary key is one ascending clustered index on ID, so the seed GUIDs below must stay
      // distinct.
      result.Indexes.Add(new Index()
      {
        Name = "PK_AlarmSetting",
        IsUnique = true,
        IsPrimary = true,
        IsClustered = true,
        Columns = new[] { "ID" },
        Directions = new IndexDirection[] { IndexDirection.Ascending },
      });

      // ID is a uniqueidentifier, and the first field of every seed row is written in GUID form.
      result.Columns.Add(new Column() { Name = "ID", DbType = SqlDataType.UniqueIdentifier, MaxLength = 16, Precision = 0, Scale = 0 });
      result.Columns.Add(new Column() { Name = "AlarmType", DbType = SqlDataType.Int, MaxLength = 4, Precision = 10, Scale = 0 });
      // ResourceKey allows up to 50 characters and uses a case-insensitive collation, so keys
      // differing only in letter case compare equal.
      result.Columns.Add(new Column() { Name = "ResourceKey", DbType = SqlDataType.NVarChar, MaxLength = 50, Precision = 0, Scale = 0, Collation = "SQL_Latin1_General_CP1_CI_AS" });
      // The eight bit columns from here to CanModifyPlaySound take fields four to eleven of each
      // seed row, in this order.
      result.Columns.Add(new Column() { Name = "ShowMessage", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0 });
      result.Columns.Add(new Column() { Name = "CanModifyShowMessage", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0 });
      result.Columns.Add(new Column() { Name = "CloseMessage", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0 });
      result.Columns.Add(new Column() { Name = "CanModifyCloseMessage", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0 });
      result.Columns.Add(new Column() { Name = "Alarm", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0 });
      result.Columns.Add(new Column() { Name = "CanModifyAlarm", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0 });
      result.Columns.Add(new Column() { Name = "PlaySound", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0 });
      // CanModifyPlaySound is the only column with a default (1), under its own constraint name.
      result.Columns.Add(new Column() { Name = "CanModifyPlaySound", DbType = SqlDataType.Bit, MaxLength = 1, Precision = 1, Scale = 0, HasDefault = true, Default = "1", DefaultName = "DF_AlarmSetting_ShowPlaySound" });

      // The row splits as ID; AlarmType 0; ResourceKey; then ShowMessage True,
      // CanModifyShowMessage False, CloseMessage True, CanModifyCloseMessage True, Alarm True,
      // CanModifyAlarm False, PlaySound True, CanModifyPlaySound False.
      result.Data.Add("00000000-0000-0000-0000-000000000001;0;SettingsAlphaControlAlarmMotionAlarm;True;False;True;True;True;False;True;False");
      result.Data.Add("00000000-0000-0000-0000-000000000002;0;SettingsAlphaControlAlarmManualAlarm;True;False;True;True;True;False;True;False");
      result.Data.Add("00000000-0000-0000-0000-000000000003;0;SettingsAlphaControlAlarmPressureAlarm;True;True;True;True;True;True;True;True");
      result.Data.Add("00000000-0000-0000-0000-000000000004;0;SettingsAlphaControlAlarmTemperatureAlarm;True;True;True;True;True;True;True;True");
      result.Data.Add("00000000-0000-0000-0000-000000000005;0;SettingsAlphaControlAlarmBatteryAlarm;True;True;True;True;True;True;True;True");
      result.Data.Add("00000000-0000-0000-0000-000000000006;0;SettingsAlphaControlAlarmLostLinkAlarm;True;True;True;True;True;True;True;True");
      result.Data.Add("00000000-0000-0000-0000-000000000007;0;SettingsAlphaControlAlarmRemainingTimeAlarm;True;True;True;True;True;True;False;True");
      result.Data.Add("00000000-0000-0000-0000-000000000008;0;SettingsAlphaControlAlarmSupplyVoltageAlarm;True;False;True;True;False;False;True;True");
      result.Data.Add("00000000-0000-0000-0000-000000000009;0;SettingsAlphaControlAlarmTimerAlarm;True;True;False;False;False;False;True;True");
      // The last three rows use AlarmType 1, and their IDs continue the hex sequence with a, b and
      // c.
      result.Data.Add("00000000-0000-0000-0000-00000000000a;1;SettingsAlphaControlAltair5Altair5Error;True;True;True;True;True;True;False;True");
      result.Data.Add("00000000-0000-0000-0000-00000000000b;1;SettingsAlphaControlAltair5Altair5Alarm;True;True;True;True;True;True;False;True");
      result.Data.Add("00000000-0000-0000-0000-00000000000c;1;SettingsAlphaControlAltair5AckReset;True;True;False;True;False;False;False;True");
      return result;
    }
  }
}
