/*
 * Carries an instrument id, an alive flag, a clock split into day, month, year, hour and minute, a
 * serial id and a raw byte payload as protobuf-net fields 1 to 9. RealTimeClock joins the five
 * clock fields into a DateTime and splits one back into them. When the stored year has two digits,
 * it is expanded around the current year using GetTwoDigitYearFromDate and GetCurrentCentury. The
 * hash folds the clock fields, the serial id, the payload and the extension store with the same
 * 397 multiply-and-XOR pattern.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.Device.TagWriter.Messages {
  [ProtoContract(Name=@"AlphaScoutReadLogResponse")]
  public class AlphaScoutReadLogResponse : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage
    , IExtensible
    {
    private int _instrument_id;
    private bool _is_alive;
    private int _real_time_clock_day;
    private int _real_time_clock_month;
    private int _real_time_clock_year;
    private int _real_time_clock_hour;
    private int _real_time_clock_minute;
    private int _serial_id;
    private byte[] _data;
    private IExtension extensionObject;
    public DateTime RealTimeClock {
      get {
        var fullYear = real_time_clock_year;
        // Only years below 100 are treated as two-digit. A year written by the setter is already
        // four digits and passes straight through.
        if (fullYear < 100) {
          // A two-digit year later than the current year's two digits goes in the previous
          // century, and any other goes in the current one. With current two-digit year 24 and
          // century base 2000, a stored 30 becomes 1930, while 15 and 24 become 2015 and 2024.
          fullYear = fullYear > GetTwoDigitYearFromDate(DateTime.Now) ? fullYear + GetCurrentCentury()-100 : fullYear + GetCurrentCentury();
        }
        // Seconds are always 0. The DateTime constructor throws ArgumentOutOfRangeException if the
        // fields do not form a valid date, as on a fresh instance whose month and day are still 0.
        return new DateTime(fullYear, real_time_clock_month, real_time_clock_day, real_time_clock_hour, real_time_clock_minute, 0);
      }
      // Stores the full four-digit year and drops seconds and smaller parts, so a value read back
      // through the getter matches only to the minute.
      set { this.real_time_clock_year = value.Year; this.real_time_clock_month = value.Month; this.real_time_clock_day = value.Day; this.real_time_clock_hour = value.Hour; this.real_time_clock_minute = value.Minute; }
    }
    protected bool Equals(AlphaScoutReadLogResponse other) {
      return _instrument_id == other._instrument_id && _real_time_clock_day == other._real_time_clock_day && _real_time_clock_month == other._real_time_clock_month && _real_time_clock_year == other._real_time_clock_year && _real_time_clock_hour == other._real_time_clock_hour && _real_time_clock_minute == other._real_time_clock_minute && _serial_id == other._serial_id && Equals(_data, other._data) && Equals(extensionObject, other.extensionObject);
    }

    public override int GetHashCode() {
      unchecked {
        // Folds instrument_id, the five clock parts, serial_id, the payload and the extension
        // store in turn, multiplying by 397 before each XOR.
        var hashCode = _instrument_id;
        hashCode = (hashCode*397) ^ _real_time_clock_day;
        hashCode = (hashCode*397) ^ _real_time_clock_month;
        hashCode = (hashCode*397) ^ _real_time_clock_year;
        hashCode = (hashCode*397) ^ _real_time_clock_hour;
        hashCode = (hashCode*397) ^ _real_time_clock_minute;
        hashCode = (hashCode*397) ^ _serial_id;
        hashCode = (hashCode*397) ^ (_data != null ? _data.GetHashCode() : 0);
        hashCode = (hashCode*397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
        return hashCode;
      }
    }

    public static bool operator ==(AlphaScoutReadLogResponse left, AlphaScoutReadLogResponse right) {
      return Equals(left, right);
    }

    public static bool operator !=(AlphaScoutReadLogResponse left, AlphaScoutReadLogResponse right) {
      return !Equals(left, right);
    }

    public override bool Equals(object obj) {
      return base.Equals(obj);
    }

    /// <summary>
    /// Takes the year modulo 100, so the result is 0 to 99 and fits in a byte.
    /// </summary>
    private static byte GetTwoDigitYearFromDate(DateTime dateTime) { return (byte)(dateTime.Year % 100); }

    /// <summary>
    /// Subtracts the two-digit part from the current year to get the century base; for example,
    /// 2024 - 24 = 2000.
    /// </summary>
    private static int GetCurrentCentury() { return DateTime.Now.Year - GetTwoDigitYearFromDate(DateTime.Now); }

    public AlphaScoutReadLogResponse() {
    }

    [ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int instrument_id
    { get { return _instrument_id; } set { _instrument_id = value; } }

    /// <summary>
    /// DataFormat.Default writes the bool as a varint 0 or 1. false is left off the wire because it
    /// matches the default.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"is_alive", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_alive
    { get { return _is_alive; } set { _is_alive = value; } }

    [ProtoMember(3, IsRequired = false, Name=@"real_time_clock_day", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int real_time_clock_day
    { get { return _real_time_clock_day; } set { _real_time_clock_day = value; } }

    [ProtoMember(4, IsRequired = false, Name=@"real_time_clock_month", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int real_time_clock_month
    { get { return _real_time_clock_month; } set { _real_time_clock_month = value; } }

    [ProtoMember(5, IsRequired = false, Name=@"real_time_clock_year", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int real_time_clock_year
    { get { return _real_time_clock_year; } set { _real_time_clock_year = value; } }

    [ProtoMember(6, IsRequired = false, Name=@"real_time_clock_hour", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int real_time_clock_hour
    { get { return _real_time_clock_hour; } set { _real_time_clock_hour = value; } }

    [ProtoMember(7, IsRequired = false, Name=@"real_time_clock_minute", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int real_time_clock_minute
    { get { return _real_time_clock_minute; } set { _real_time_clock_minute = value; } }

    [ProtoMember(8, IsRequired = false, Name=@"serial_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int serial_id
    { get { return _serial_id; } set { _serial_id = value; } }

    /// <summary>
    /// Bytes travel length-prefixed. A null array is the default and is not written, so an absent
    /// payload decodes as null.
    /// </summary>
    [ProtoMember(9, IsRequired = false, Name=@"data", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(byte[]))]
    public byte[] data
    { get { return _data; } set { _data = value; } }
    /// <summary>
    /// Keeps fields outside 1–9 that arrive on the wire, so they round-trip.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}
