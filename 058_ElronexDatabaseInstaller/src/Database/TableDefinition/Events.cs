/*
 * Describes the Events lookup table and seeds it with one row per event: an ID, a display name,
 * five bit columns and a resource key. GetDefinition builds a new Table with only the clustered
 * primary key on ID, then adds the eight columns and thirty-three seed rows and returns it. Apart
 * from 0, every ID is a distinct power of two from 1 to 2147483648. Each event therefore owns one
 * bit of a 32-bit range, and any set of events sums to a unique number.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Elronex.Database.Installer.Database.TableDefinition
{
  public class Events : ITableDefinition
  {
    public Table GetDefinition()
    {
      Table table = new Table { Name = "Events" };

      table.Indexes.Add(
        new Index
        {
          Name = "PK_Events_1",
          IsUnique = true,
          IsPrimary = true,
          IsClustered = true,
          Columns = new string[]
          {
            "ID"
          },
          Directions = new IndexDirection[1]
        });

      // bigint rather than int, because the last seed ID, 2147483648 (2^31), is one more than the
      // largest int value, 2147483647.
      table.Columns.Add(
        new Column
        {
          Name = "ID",
          DbType = SqlDataType.BigInt,
          MaxLength = 8,
          Precision = 19,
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
          Collation = "SQL_Latin1_General_CP1_CI_AS",
        });

      // The five bit columns IsAlphaBase, IsAlphaScout, IsAltair, IsTeam and IsSector correspond,
      // in this order, to fields 3 to 7 of each seed row, written as True or False.
      table.Columns.Add(
        new Column
        {
          Name = "IsAlphaBase",
          DbType = SqlDataType.Bit,
          MaxLength = 1,
          Precision = 1,
          Scale = 0,
        });

      table.Columns.Add(
        new Column
        {
          Name = "IsAlphaScout",
          DbType = SqlDataType.Bit,
          MaxLength = 1,
          Precision = 1,
          Scale = 0,
        });

      table.Columns.Add(
        new Column
        {
          Name = "IsAltair",
          DbType = SqlDataType.Bit,
          MaxLength = 1,
          Precision = 1,
          Scale = 0,
        });

      table.Columns.Add(
        new Column
        {
          Name = "IsTeam",
          DbType = SqlDataType.Bit,
          MaxLength = 1,
          Precision = 1,
          Scale = 0,
        });

      table.Columns.Add(
        new Column
        {
          Name = "IsSector",
          DbType = SqlDataType.Bit,
          MaxLength = 1,
          Precision = 1,
          Scale = 0,
        });

      // Every seed ResourceKey begins with Event_ and fits within this 50-character limit.
      table.Columns.Add(
        new Column
        {
          Name = "ResourceKey",
          DbType = SqlDataType.NVarChar,
          MaxLength = 50,
          Precision = 0,
          Scale = 0,
          Collation = "SQL_Latin1_General_CP1_CI_AS",
        });

      // Fields follow column order:
      // ID;Name;IsAlphaBase;IsAlphaScout;IsAltair;IsTeam;IsSector;ResourceKey. Row 0 is the only
      // one with all five flags True, and every other row has IsTeam and IsSector False. Most rows
      // set exactly one of the first three flags; only the USB and LAN link-lost rows set both
      // IsAlphaBase and IsAlphaScout.
      table.Data.Add("0;None;True;True;True;True;True;Event_None");
      table.Data.Add("1;Power Lost;True;False;False;False;False;Event_PowerLost");
      table.Data.Add("2;Battery Low;True;False;False;False;False;Event_BatteryLow");
      table.Data.Add("4;USB Link Lost;True;True;False;False;False;Event_USBLinkLost");
      table.Data.Add("8;Lan Link Lost;True;True;False;False;False;Event_LANLinkLost");
      table.Data.Add("16;Icm Logged out;False;True;False;False;False;Event_IcmLoggedOut");
      table.Data.Add("32;Radio Link Lost;False;True;False;False;False;Event_RadioLinkLost");
      table.Data.Add("64;Low Battery;False;True;False;False;False;Event_LowBattery");
      table.Data.Add("128;Temperatur;False;True;False;False;False;Event_Temperature");
      table.Data.Add("256;Pressure;False;True;False;False;False;Event_Pressure");
      table.Data.Add("512;Motion;False;True;False;False;False;Event_Motion");
      table.Data.Add("1024;Manual;False;True;False;False;False;Event_Manual");
      table.Data.Add("2048;Remaining Time;False;True;False;False;False;Event_RemainingTime");
      table.Data.Add("4096;Config missing;False;False;True;False;False;Event_ConfigMissing");
      table.Data.Add("8192;Warm up;False;False;True;False;False;Event_WarmUp");
      table.Data.Add("16384;Measuring;False;False;True;False;False;Event_Measuring");
      table.Data.Add("32768;Calibrating;False;False;True;False;False;Event_Calibrating");
      table.Data.Add("65536;Low Alarm;False;False;True;False;False;Event_LowAlarm");
      table.Data.Add("131072;High Alarm;False;False;True;False;False;Event_HighAlarm");
      table.Data.Add("262144;Signal Failure;False;False;True;False;False;Event_SignalFailure");
      table.Data.Add("524288;Evac request;False;True;False;False;False;Event_EvacReq");
      table.Data.Add("1048576;Evac received;False;True;False;False;False;Event_EvacRec");
      table.Data.Add("2097152;Evac confirmed;False;True;False;False;False;Event_EvacConf");
      table.Data.Add("4194304;Icm connected;False;True;False;False;False;Event_IcmConnected");
      table.Data.Add("8388608;AlphaMitterNone;False;True;False;False;False;Event_AlphaMitterNone");
      table.Data.Add("16777216;AlphaMitter Connected;False;True;False;False;False;Event_AlphaMitterConn");
      table.Data.Add("33554432;AlphaMitter Lost;False;True;False;False;False;Event_AlphaMitterLost");
      table.Data.Add("67108864;PumpFailure;False;False;True;False;False;Event_PumpFailure");
      table.Data.Add("134217728;Evac Reset;False;True;False;False;False;Event_EvacReset");
      // From here on the IDs are written as long and turned into text with ToString, which gives
      // the same plain digits as the literal rows above. For example, 268435456 is 2^28 and
      // 2147483648 is 2^31.
      table.Data.Add(((long)268435456).ToString() + ";DeviceAdded Tic;False;True;False;False;False;Event_DeviceAddedTic");
      table.Data.Add(((long)536870912).ToString() + ";DeviceAdded Escape;False;True;False;False;False;Event_DeviceAddedEscape");
      table.Data.Add(((long)1073741824).ToString() + ";DeviceAdded SecondMan;False;True;False;False;False;Event_DeviceAddedSecondMan");
      table.Data.Add(((long)2147483648).ToString() + ";DeviceAdded Portable;False;True;False;False;False;Event_DeviceAddedPortable");

      return table;
    }
  }
}
