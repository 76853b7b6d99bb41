/*
 * Holds a device's factory configuration (versions, serial number, model, accessories, display
 * settings, temperature set point, compass and accelerometer ranges, and flags) and converts it to
 * and from a tagged varint wire format. Each field is a nullable backing value, where null means
 * unset, and sits behind a Has property and a setter that marks the object as changed. Write and
 * SerializedSize walk the same fields in the same order with the same presence tests, so the
 * precomputed buffer size matches the bytes produced. WriteTo, WriteDelimitedTo, GetBytes and
 * GetBytesDelimited all size the buffer first and then call Write. Parsing builds a fresh instance
 * by reading tags until the input ends and assigning each value through its public setter.
 */
using System.IO;
using System.Collections.Generic;
using VarintEncodingBase;

namespace TIC.Messaging
{
  #pragma warning disable 0675
  #pragma warning disable 1591, 0612
  /// <summary>
  /// Message type whose field numbers 1 to 26 map one to one onto the private nullable fields
  /// below. Fields 1, 2, 3, 7 and 8 are always serialized, with defaults when unset, and have no
  /// Clear method. Every other field is written only when it has been set.
  /// </summary>
  public class  TicFactoryConfiguration : VarintEncodingBase.Message
  {
    /// <summary>
    /// Static, so one lock object is shared by every instance. Setters, Clear methods and
    /// serialization on any two instances therefore run one at a time rather than in parallel.
    /// </summary>
    private static readonly object TicFactoryConfigurationSyncLock = new object();
    /// <summary>
    /// Builder hooked into the base message framework. Being nested, it can reach the private
    /// stream parser that the public overloads also use.
    /// </summary>
    public sealed class TicFactoryConfigurationBuilder : VarintEncodingBase.MessageBuilder<TicFactoryConfiguration>
    {
      /// <summary>
      /// Delegates to the same private CodedInputStream parser as the static overloads, so
      /// builder-created and directly parsed instances come out identical.
      /// </summary>
      protected override TicFactoryConfiguration Parse(VarintEncodingBase.CodedInputStream input)
      {
        return TicFactoryConfiguration.ParseTicFactoryConfiguration(input);
      }
    }

    /// <summary>
    /// Each member is a distinct power of two (1 to 32), so the values occupy separate bits. The
    /// parser casts whatever integer it reads, so a value outside these six members can still be
    /// stored.
    /// </summary>
    public enum TicAccessories
    {
      FLASHLIGHT = 1,
      LASERPOINTER = 2,
      RANGEFINDER = 4,
      COMPASS = 8,
      VIDEOCAPTURE = 16,
      VIDEOTRANSMITTER = 32,
    }

    /// <summary>
    /// Values are 1, 2 and 4, with no zero member. Unset is therefore reported as BASIC by the
    /// tICtype getter, not as 0.
    /// </summary>
    public enum TicModel
    {
      BASIC = 1,
      PLUS = 2,
      ELITE = 4,
    }

    #region Field Numbers
    /// <summary>
    /// The wire tag read by the parser is the field number times eight plus a wire-type code. For
    /// example, field 1 gives tag 8, field 3 (a string) gives 8*3+2=26, and field 9 (fixed32) gives
    /// 8*9+5=77.
    /// </summary>
    public const int SOFTWAREVERSIONMAJOR_FIELD_NUMBER = 1;
    public const int SOFTWAREVERSIONMINOR_FIELD_NUMBER = 2;
    public const int SERIALNUMBER_FIELD_NUMBER = 3;
    public const int NFPACOMPATIBILITY_FIELD_NUMBER = 4;
    public const int FACTORYFLAG_FIELD_NUMBER = 5;
    public const int FACTORYTEXT_FIELD_NUMBER = 6;
    public const int TICTYPE_FIELD_NUMBER = 7;
    public const int EQUIPMENTLIST_FIELD_NUMBER = 8;
    public const int SPECIALBUILDCODES_FIELD_NUMBER = 9;
    public const int LCDBRIGHTNESS_FIELD_NUMBER = 10;
    public const int LCDCONTRAST_FIELD_NUMBER = 11;
    public const int TEMPERATURESETPOINT_FIELD_NUMBER = 12;
    public const int COMPASSXMIN_FIELD_NUMBER = 13;
    public const int COMPASSXMAX_FIELD_NUMBER = 14;
    public const int COMPASSYMIN_FIELD_NUMBER = 15;
    public const int COMPASSYMAX_FIELD_NUMBER = 16;
    public const int COMPASSZMIN_FIELD_NUMBER = 17;
    public const int COMPASSZMAX_FIELD_NUMBER = 18;
    public const int ACCELXMIN_FIELD_NUMBER = 19;
    public const int ACCELXMAX_FIELD_NUMBER = 20;
    public const int ACCELYMIN_FIELD_NUMBER = 21;
    public const int ACCELYMAX_FIELD_NUMBER = 22;
    public const int ACCELZMIN_FIELD_NUMBER = 23;
    public const int ACCELZMAX_FIELD_NUMBER = 24;
    public const int COMPASSCALFLAG_FIELD_NUMBER = 25;
    public const int FLIRCORETYPE_FIELD_NUMBER = 26;
    #endregion

    /// <summary>
    /// Set to true by every effective setter call and every Clear, and reset to false only when
    /// SerializedSize recomputes. While it is false, the cached size is reused.
    /// </summary>
    private bool updated;
    #region Fields
    /// <summary>
    /// Null means the field was never set or has been cleared. The public getters turn null into 0,
    /// an empty string, or the first enum member, and the Has properties expose the difference.
    /// </summary>
    private uint? m_softwareVersionMajor = null;
    private uint? m_softwareVersionMinor = null;
    private string m_serialNumber = null;
    private uint? m_nfpaCompatibility = null;
    private uint? m_factoryFlag = null;
    private string m_factoryText = null;
    private TicModel? m_tICtype = null;
    private TicAccessories? m_equipmentList = null;
    private uint? m_specialBuildCodes = null;
    private uint? m_lcdBrightness = null;
    private uint? m_lcdContrast = null;
    private int? m_temperatureSetPoint = null;
    private int? m_compassXMin = null;
    private int? m_compassXMax = null;
    private int? m_compassYMin = null;
    private int? m_compassYMax = null;
    private int? m_compassZMin = null;
    private int? m_compassZMax = null;
    private int? m_accelXMin = null;
    private int? m_accelXMax = null;
    private int? m_accelYMin = null;
    private int? m_accelYMax = null;
    private int? m_accelZMin = null;
    private int? m_accelZMax = null;
    private uint? m_compassCalFlag = null;
    private uint? m_flirCoreType = null;
    #endregion

    #region Properties
    /// <summary>
    /// True once a value has been assigned, even if that value is 0. This differs from the string
    /// fields, whose Has properties treat an empty string as absent.
    /// </summary>
    public bool HasSoftwareVersionMajor
    {
      get { return m_softwareVersionMajor != null; }
    }

    /// <summary>
    /// Always serialized as field 1. An unset value is written as 0, so the receiver cannot tell
    /// unset from an explicit 0.
    /// </summary>
    public uint softwareVersionMajor
    {
      get
      {
        return m_softwareVersionMajor  == null ? 0 : m_softwareVersionMajor.GetValueOrDefault();
      }
      set
      {
        // Assigning the value already stored does nothing, so updated stays false and the cached
        // size remains valid. Any assignment to an unset field stores the value and marks the
        // object updated.
        if (m_softwareVersionMajor != value || m_softwareVersionMajor == null)
        {
          // The write and the updated flag are changed together under the shared lock, so a
          // concurrent SerializedSize never clears updated between the two steps.
          lock (TicFactoryConfigurationSyncLock)
          {
            m_softwareVersionMajor = value;
            updated = true;
          }
        }
      }
    }

    public bool HasSoftwareVersionMinor
    {
      get { return m_softwareVersionMinor != null; }
    }

    public uint softwareVersionMinor
    {
      get
      {
        return m_softwareVersionMinor  == null ? 0 : m_softwareVersionMinor.GetValueOrDefault();
      }
      set
      {
        if (m_softwareVersionMinor != value || m_softwareVersionMinor == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_softwareVersionMinor = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// Null and empty string both count as absent. After serialNumber = "", HasSerialNumber is
    /// false, yet the field is still written because Write emits field 3 unconditionally.
    /// </summary>
    public bool HasSerialNumber
    {
      get { return !string.IsNullOrEmpty(m_serialNumber); }
    }

    public string serialNumber
    {
      get
      {
        // Never returns null, so Write and computeStringSize always receive a non-null string for
        // field 3.
        return  !string.IsNullOrEmpty(m_serialNumber) ? m_serialNumber : string.Empty ;
      }
      set
      {
        // A plain reference/value comparison. Switching between null and "" counts as a change and
        // sets updated, even though both serialize the same way.
        if (m_serialNumber != value)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_serialNumber = value;
            updated = true;
          }
        }
      }
    }

    public bool HasNfpaCompatibility
    {
      get { return m_nfpaCompatibility != null; }
    }

    /// <summary>
    /// Returns the field to the unset state, so Write and SerializedSize skip field 4. This also
    /// marks the object updated, even when the field was already unset.
    /// </summary>
    public void ClearNfpaCompatibility()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_nfpaCompatibility = null;
        updated = true;
      }
    }

    /// <summary>
    /// Optional field 4. It is emitted only while HasNfpaCompatibility is true, so setting it to 0
    /// still puts a 0 on the wire.
    /// </summary>
    public uint nfpaCompatibility
    {
      get
      {
        return m_nfpaCompatibility  == null ? 0 : m_nfpaCompatibility.GetValueOrDefault();
      }
      set
      {
        if (m_nfpaCompatibility != value || m_nfpaCompatibility == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_nfpaCompatibility = value;
            updated = true;
          }
        }
      }
    }

    public bool HasFactoryFlag
    {
      get { return m_factoryFlag != null; }
    }

    public void ClearFactoryFlag()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_factoryFlag = null;
        updated = true;
      }
    }

    public uint factoryFlag
    {
      get
      {
        return m_factoryFlag  == null ? 0 : m_factoryFlag.GetValueOrDefault();
      }
      set
      {
        if (m_factoryFlag != value || m_factoryFlag == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_factoryFlag = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// Like HasSerialNumber, an empty string counts as absent. Unlike field 3, though, field 6 is
    /// then left out of the output entirely.
    /// </summary>
    public bool HasFactoryText
    {
      get { return !string.IsNullOrEmpty(m_factoryText); }
    }

    public string factoryText
    {
      get
      {
        return  !string.IsNullOrEmpty(m_factoryText) ? m_factoryText : string.Empty ;
      }
      set
      {
        if (m_factoryText != value)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_factoryText = value;
            updated = true;
          }
        }
      }
    }

    public bool HasTICtype
    {
      get { return m_tICtype != null; }
    }

    /// <summary>
    /// Always written as enum field 7.
    /// </summary>
    public TicModel tICtype
    {
      get
      {
        // With nothing set, the getter returns BASIC (1). An unset model and an explicit BASIC
        // therefore produce the same bytes.
        return m_tICtype  == null ? TicModel.BASIC : m_tICtype.GetValueOrDefault();
      }
      set
      {
        if (m_tICtype != value || m_tICtype == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_tICtype = value;
            updated = true;
          }
        }
      }
    }

    public bool HasEquipmentList
    {
      get { return m_equipmentList != null; }
    }

    /// <summary>
    /// Always written as enum field 8, holding whatever integer is stored, including OR-combined
    /// bits. For example, FLASHLIGHT | COMPASS is stored as 9.
    /// </summary>
    public TicAccessories equipmentList
    {
      get
      {
        // An unset list reads as FLASHLIGHT (1), not as an empty set of accessories. A parsed
        // message that left out field 8 therefore reads back as FLASHLIGHT.
        return m_equipmentList  == null ? TicAccessories.FLASHLIGHT : m_equipmentList.GetValueOrDefault();
      }
      set
      {
        if (m_equipmentList != value || m_equipmentList == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_equipmentList = value;
            updated = true;
          }
        }
      }
    }

    public bool HasSpecialBuildCodes
    {
      get { return m_specialBuildCodes != null; }
    }

    public void ClearSpecialBuildCodes()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_specialBuildCodes = null;
        updated = true;
      }
    }

    /// <summary>
    /// Written and read as fixed32 (wire tag 77), not as a varint. It always takes four value
    /// bytes, whatever its magnitude.
    /// </summary>
    public uint specialBuildCodes
    {
      get
      {
        return m_specialBuildCodes  == null ? 0 : m_specialBuildCodes.GetValueOrDefault();
      }
      set
      {
        if (m_specialBuildCodes != value || m_specialBuildCodes == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_specialBuildCodes = value;
            updated = true;
          }
        }
      }
    }

    public bool HasLcdBrightness
    {
      get { return m_lcdBrightness != null; }
    }

    public void ClearLcdBrightness()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_lcdBrightness = null;
        updated = true;
      }
    }

    public uint lcdBrightness
    {
      get
      {
        return m_lcdBrightness  == null ? 0 : m_lcdBrightness.GetValueOrDefault();
      }
      set
      {
        if (m_lcdBrightness != value || m_lcdBrightness == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_lcdBrightness = value;
            updated = true;
          }
        }
      }
    }

    public bool HasLcdContrast
    {
      get { return m_lcdContrast != null; }
    }

    public void ClearLcdContrast()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_lcdContrast = null;
        updated = true;
      }
    }

    public uint lcdContrast
    {
      get
      {
        return m_lcdContrast  == null ? 0 : m_lcdContrast.GetValueOrDefault();
      }
      set
      {
        if (m_lcdContrast != value || m_lcdContrast == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_lcdContrast = value;
            updated = true;
          }
        }
      }
    }

    public bool HasTemperatureSetPoint
    {
      get { return m_temperatureSetPoint != null; }
    }

    public void ClearTemperatureSetPoint()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_temperatureSetPoint = null;
        updated = true;
      }
    }

    /// <summary>
    /// Signed, and written with writeInt32. Negative set points are allowed and round-trip through
    /// readInt32.
    /// </summary>
    public int temperatureSetPoint
    {
      get
      {
        return m_temperatureSetPoint  == null ? 0 : m_temperatureSetPoint.GetValueOrDefault();
      }
      set
      {
        if (m_temperatureSetPoint != value || m_temperatureSetPoint == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_temperatureSetPoint = value;
            updated = true;
          }
        }
      }
    }

    public bool HasCompassXMin
    {
      get { return m_compassXMin != null; }
    }

    public void ClearCompassXMin()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_compassXMin = null;
        updated = true;
      }
    }

    /// <summary>
    /// The six compass bounds (fields 13 to 18) and six accelerometer bounds (fields 19 to 24) are
    /// independent signed optionals. The code does not check that a Min is at most its Max.
    /// </summary>
    public int compassXMin
    {
      get
      {
        return m_compassXMin  == null ? 0 : m_compassXMin.GetValueOrDefault();
      }
      set
      {
        if (m_compassXMin != value || m_compassXMin == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_compassXMin = value;
            updated = true;
          }
        }
      }
    }

    public bool HasCompassXMax
    {
      get { return m_compassXMax != null; }
    }

    public void ClearCompassXMax()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_compassXMax = null;
        updated = true;
      }
    }

    public int compassXMax
    {
      get
      {
        return m_compassXMax  == null ? 0 : m_compassXMax.GetValueOrDefault();
      }
      set
      {
        if (m_compassXMax != value || m_compassXMax == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_compassXMax = value;
            updated = true;
          }
        }
      }
    }

    public bool HasCompassYMin
    {
      get { return m_compassYMin != null; }
    }

    public void ClearCompassYMin()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_compassYMin = null;
        updated = true;
      }
    }

    public int compassYMin
    {
      get
      {
        return m_compassYMin  == null ? 0 : m_compassYMin.GetValueOrDefault();
      }
      set
      {
        if (m_compassYMin != value || m_compassYMin == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_compassYMin = value;
            updated = true;
          }
        }
      }
    }

    public bool HasCompassYMax
    {
      get { return m_compassYMax != null; }
    }

    public void ClearCompassYMax()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_compassYMax = null;
        updated = true;
      }
    }

    public int compassYMax
    {
      get
      {
        return m_compassYMax  == null ? 0 : m_compassYMax.GetValueOrDefault();
      }
      set
      {
        if (m_compassYMax != value || m_compassYMax == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_compassYMax = value;
            updated = true;
          }
        }
      }
    }

    public bool HasCompassZMin
    {
      get { return m_compassZMin != null; }
    }

    public void ClearCompassZMin()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_compassZMin = null;
        updated = true;
      }
    }

    public int compassZMin
    {
      get
      {
        return m_compassZMin  == null ? 0 : m_compassZMin.GetValueOrDefault();
      }
      set
      {
        if (m_compassZMin != value || m_compassZMin == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_compassZMin = value;
            updated = true;
          }
        }
      }
    }

    public bool HasCompassZMax
    {
      get { return m_compassZMax != null; }
    }

    public void ClearCompassZMax()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_compassZMax = null;
        updated = true;
      }
    }

    public int compassZMax
    {
      get
      {
        return m_compassZMax  == null ? 0 : m_compassZMax.GetValueOrDefault();
      }
      set
      {
        if (m_compassZMax != value || m_compassZMax == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_compassZMax = value;
            updated = true;
          }
        }
      }
    }

    public bool HasAccelXMin
    {
      get { return m_accelXMin != null; }
    }

    public void ClearAccelXMin()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_accelXMin = null;
        updated = true;
      }
    }

    public int accelXMin
    {
      get
      {
        return m_accelXMin  == null ? 0 : m_accelXMin.GetValueOrDefault();
      }
      set
      {
        if (m_accelXMin != value || m_accelXMin == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_accelXMin = value;
            updated = true;
          }
        }
      }
    }

    public bool HasAccelXMax
    {
      get { return m_accelXMax != null; }
    }

    public void ClearAccelXMax()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_accelXMax = null;
        updated = true;
      }
    }

    public int accelXMax
    {
      get
      {
        return m_accelXMax  == null ? 0 : m_accelXMax.GetValueOrDefault();
      }
      set
      {
        if (m_accelXMax != value || m_accelXMax == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_accelXMax = value;
            updated = true;
          }
        }
      }
    }

    public bool HasAccelYMin
    {
      get { return m_accelYMin != null; }
    }

    public void ClearAccelYMin()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_accelYMin = null;
        updated = true;
      }
    }

    public int accelYMin
    {
      get
      {
        return m_accelYMin  == null ? 0 : m_accelYMin.GetValueOrDefault();
      }
      set
      {
        if (m_accelYMin != value || m_accelYMin == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_accelYMin = value;
            updated = true;
          }
        }
      }
    }

    public bool HasAccelYMax
    {
      get { return m_accelYMax != null; }
    }

    public void ClearAccelYMax()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_accelYMax = null;
        updated = true;
      }
    }

    public int accelYMax
    {
      get
      {
        return m_accelYMax  == null ? 0 : m_accelYMax.GetValueOrDefault();
      }
      set
      {
        if (m_accelYMax != value || m_accelYMax == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_accelYMax = value;
            updated = true;
          }
        }
      }
    }

    public bool HasAccelZMin
    {
      get { return m_accelZMin != null; }
    }

    public void ClearAccelZMin()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_accelZMin = null;
        updated = true;
      }
    }

    public int accelZMin
    {
      get
      {
        return m_accelZMin  == null ? 0 : m_accelZMin.GetValueOrDefault();
      }
      set
      {
        if (m_accelZMin != value || m_accelZMin == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_accelZMin = value;
            updated = true;
          }
        }
      }
    }

    public bool HasAccelZMax
    {
      get { return m_accelZMax != null; }
    }

    public void ClearAccelZMax()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_accelZMax = null;
        updated = true;
      }
    }

    public int accelZMax
    {
      get
      {
        return m_accelZMax  == null ? 0 : m_accelZMax.GetValueOrDefault();
      }
      set
      {
        if (m_accelZMax != value || m_accelZMax == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_accelZMax = value;
            updated = true;
          }
        }
      }
    }

    public bool HasCompassCalFlag
    {
      get { return m_compassCalFlag != null; }
    }

    public void ClearCompassCalFlag()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_compassCalFlag = null;
        updated = true;
      }
    }

    /// <summary>
    /// Optional unsigned field 25. It follows the same set, clear and presence rules as the other
    /// optional uint fields.
    /// </summary>
    public uint compassCalFlag
    {
      get
      {
        return m_compassCalFlag  == null ? 0 : m_compassCalFlag.GetValueOrDefault();
      }
      set
      {
        if (m_compassCalFlag != value || m_compassCalFlag == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_compassCalFlag = value;
            updated = true;
          }
        }
      }
    }

    public bool HasFlirCoreType
    {
      get { return m_flirCoreType != null; }
    }

    public void ClearFlirCoreType()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        m_flirCoreType = null;
        updated = true;
      }
    }

    /// <summary>
    /// Optional unsigned field 26, the highest field number here. Its tag is 26*8=208.
    /// </summary>
    public uint flirCoreType
    {
      get
      {
        return m_flirCoreType  == null ? 0 : m_flirCoreType.GetValueOrDefault();
      }
      set
      {
        if (m_flirCoreType != value || m_flirCoreType == null)
        {
          lock (TicFactoryConfigurationSyncLock)
          {
            m_flirCoreType = value;
            updated = true;
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// Computes the exact size first so the coded stream can be created with that buffer size. It
    /// then writes the body and unknown fields, and flushes to the stream.
    /// </summary>
    public override void WriteTo(Stream output)
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        // Also refreshes the cached size and clears updated if any field changed since the last
        // computation.
        int size = SerializedSize();
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        // Without the flush, bytes may stay in the coded stream's buffer and never reach the
        // output stream.
        codedOutput.flush();
      }
    }

    /// <summary>
    /// Frame layout is a length varint, then the address varint, then the message body. The length
    /// counts the address and the body but not itself.
    /// </summary>
    public override void WriteDelimitedTo(Stream output, int address)
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        // For example, if the body is 20 bytes and the address encodes in 1 byte, size is 21.
        int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
        int totalBufferSize = size;
        // Adds the length prefix's own encoded width. In the example, if 21 encodes in 1 byte, the
        // buffer is 22 bytes.
        totalBufferSize += CodedOutputStream.computeInt32SizeNoTag(size);
        CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, totalBufferSize);
        // The prefix must come before the address and body so a reader can learn how many bytes
        // follow before it decodes them.
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    /// <summary>
    /// Serializes into a memory stream and copies the result out. Because C# locks are reentrant,
    /// taking the shared lock here and again inside WriteTo does not deadlock.
    /// </summary>
    public override byte[] GetBytes()
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        byte[] serializedMessage;

        using (MemoryStream memoryStream = new MemoryStream())
        {

          WriteTo(memoryStream);
          // WriteTo leaves the position at the end, so it must rewind before Read, or the copy
          // would find no bytes.
          memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
          serializedMessage = new byte[memoryStream.Length];
          memoryStream.Read(serializedMessage, 0, (int)memoryStream.Length);
        }
        return serializedMessage;
      }
    }

    /// <summary>
    /// Same as GetBytes but produces the length-and-address framed form from WriteDelimitedTo.
    /// </summary>
    public override byte[] GetBytesDelimited(int address)
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        byte[] serializedMessage;

        using (MemoryStream memoryStream = new MemoryStream())
        {

          WriteDelimitedTo(memoryStream, address);
          memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
          serializedMessage = new byte[memoryStream.Length];
          memoryStream.Read(serializedMessage, 0, (int)memoryStream.Length);
        }
        return serializedMessage;
      }
    }

    /// <summary>
    /// Emits fields in ascending field-number order, each guarded by the same presence test that
    /// SerializedSize uses. Any change to a condition here must be mirrored there, or the
    /// precomputed buffer size will be wrong.
    /// </summary>
    protected override void Write(CodedOutputStream output)
    {
      lock (TicFactoryConfigurationSyncLock)
      {
        // Fields 1 and 2 have no presence check. The (int) cast keeps the same 32 bits of the
        // unsigned value for writeUInt32.
        output.writeUInt32(1, (int) softwareVersionMajor);
        output.writeUInt32(2, (int) softwareVersionMinor);
        // Always written. An unset or empty serial number becomes a zero-length string.
        output.writeString(3, serialNumber);
        // Optional fields 4, 5 and 6 are emitted only when present. Field 6 is skipped for an
        // empty string as well as for null.
        if (HasNfpaCompatibility)
        {
          output.writeUInt32(4, (int) nfpaCompatibility);
        }

        if (HasFactoryFlag)
        {
          output.writeUInt32(5, (int) factoryFlag);
        }

        if (HasFactoryText)
        {
          output.writeString(6, factoryText);
        }

        // Fields 7 and 8 are written unconditionally, using the getter defaults BASIC and
        // FLASHLIGHT when unset.
        output.writeEnum(7, (int) tICtype);
        output.writeEnum(8, (int) equipmentList);
        if (HasSpecialBuildCodes)
        {
          // Must stay fixed32 to match computeFixed32Size and the parser's tag 77.
          output.writeFixed32(9, (int) specialBuildCodes);
        }

        if (HasLcdBrightness)
        {
          output.writeUInt32(LCDBRIGHTNESS_FIELD_NUMBER, (int) lcdBrightness);
        }

        if (HasLcdContrast)
        {
          output.writeUInt32(LCDCONTRAST_FIELD_NUMBER, (int) lcdContrast);
        }

        if (HasTemperatureSetPoint)
        {
          // Fields 12 to 24 go through writeInt32, since their properties are signed.
          output.writeInt32(TEMPERATURESETPOINT_FIELD_NUMBER, temperatureSetPoint);
        }

        if (HasCompassXMin)
        {
          output.writeInt32(COMPASSXMIN_FIELD_NUMBER, compassXMin);
        }

        if (HasCompassXMax)
        {
          output.writeInt32(COMPASSXMAX_FIELD_NUMBER, compassXMax);
        }

        if (HasCompassYMin)
        {
          output.writeInt32(COMPASSYMIN_FIELD_NUMBER, compassYMin);
        }

        if (HasCompassYMax)
        {
          output.writeInt32(COMPASSYMAX_FIELD_NUMBER, compassYMax);
        }

        if (HasCompassZMin)
        {
          output.writeInt32(COMPASSZMIN_FIELD_NUMBER, compassZMin);
        }

        if (HasCompassZMax)
        {
          output.writeInt32(COMPASSZMAX_FIELD_NUMBER, compassZMax);
        }

        if (HasAccelXMin)
        {
          output.writeInt32(ACCELXMIN_FIELD_NUMBER, accelXMin);
        }

        if (HasAccelXMax)
        {
          output.writeInt32(ACCELXMAX_FIELD_NUMBER, accelXMax);
        }

        if (HasAccelYMin)
        {
          output.writeInt32(ACCELYMIN_FIELD_NUMBER, accelYMin);
        }

        if (HasAccelYMax)
        {
          output.writeInt32(ACCELYMAX_FIELD_NUMBER, accelYMax);
        }

        if (HasAccelZMin)
        {
          output.writeInt32(ACCELZMIN_FIELD_NUMBER, accelZMin);
        }

        if (HasAccelZMax)
        {
          output.writeInt32(ACCELZMAX_FIELD_NUMBER, accelZMax);
        }

        if (HasCompassCalFlag)
        {
          output.writeUInt32(COMPASSCALFLAG_FIELD_NUMBER, (int) compassCalFlag);
        }

        if (HasFlirCoreType)
        {
          output.writeUInt32(FLIRCORETYPE_FIELD_NUMBER, (int) flirCoreType);
        }

        // Unknown fields captured during parsing are re-emitted after all known fields, so they
        // survive a parse-and-write round trip.
        WriteUnknownFields(output);
      }
    }

    /// <summary>
    /// Size of the known fields only, cached from the last computation. A value of -1 means not yet
    /// computed.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Returns the known-field size plus the unknown-field size. Only the known part is cached; the
    /// unknown part is fetched on every call.
    /// </summary>
    protected override int SerializedSize()
    {
      // Read on each call, so any change to the unknown fields is reflected even when the cached
      // known-field size is reused.
      int unknownFieldSerializedSize = UnknownFieldsSerializedSize;
      int size = memoizedSerializedSize;
      // Fast path taken only when a size was computed before and no setter or Clear has run since.
      if (size != -1 && !updated)
      {
        return size + unknownFieldSerializedSize;
      }

      lock (TicFactoryConfigurationSyncLock)
      {
        // Recomputes from zero, mirroring each branch of Write field by field.
        size = 0;
        size += CodedOutputStream.computeUInt32Size(1, (int) softwareVersionMajor);
        size += CodedOutputStream.computeUInt32Size(2, (int) softwareVersionMinor);
        size += CodedOutputStream.computeStringSize(3, serialNumber);
        if (HasNfpaCompatibility)
        {
          size += CodedOutputStream.computeUInt32Size(4, (int) nfpaCompatibility);
        }

        if (HasFactoryFlag)
        {
          size += CodedOutputStream.computeUInt32Size(5, (int) factoryFlag);
        }

        if (HasFactoryText)
        {
          size += CodedOutputStream.computeStringSize(6, factoryText);
        }

        size += CodedOutputStream.computeEnumSize(7, (int) tICtype);
        size += CodedOutputStream.computeEnumSize(8, (int) equipmentList);
        if (HasSpecialBuildCodes)
        {
          size += CodedOutputStream.computeFixed32Size(9, (int) specialBuildCodes);
        }

        if (HasLcdBrightness)
        {
          size += CodedOutputStream.computeUInt32Size(LCDBRIGHTNESS_FIELD_NUMBER, (int) lcdBrightness);
        }

        if (HasLcdContrast)
        {
          size += CodedOutputStream.computeUInt32Size(LCDCONTRAST_FIELD_NUMBER, (int) lcdContrast);
        }

        if (HasTemperatureSetPoint)
        {
          size += CodedOutputStream.computeInt32Size(TEMPERATURESETPOINT_FIELD_NUMBER, temperatureSetPoint);
        }

        if (HasCompassXMin)
        {
          size += CodedOutputStream.computeInt32Size(COMPASSXMIN_FIELD_NUMBER, compassXMin);
        }

        if (HasCompassXMax)
        {
          size += CodedOutputStream.computeInt32Size(COMPASSXMAX_FIELD_NUMBER, compassXMax);
        }

        if (HasCompassYMin)
        {
          size += CodedOutputStream.computeInt32Size(COMPASSYMIN_FIELD_NUMBER, compassYMin);
        }

        if (HasCompassYMax)
        {
          size += CodedOutputStream.computeInt32Size(COMPASSYMAX_FIELD_NUMBER, compassYMax);
        }

        if (HasCompassZMin)
        {
          size += CodedOutputStream.computeInt32Size(COMPASSZMIN_FIELD_NUMBER, compassZMin);
        }

        if (HasCompassZMax)
        {
          size += CodedOutputStream.computeInt32Size(COMPASSZMAX_FIELD_NUMBER, compassZMax);
        }

        if (HasAccelXMin)
        {
          size += CodedOutputStream.computeInt32Size(ACCELXMIN_FIELD_NUMBER, accelXMin);
        }

        if (HasAccelXMax)
        {
          size += CodedOutputStream.computeInt32Size(ACCELXMAX_FIELD_NUMBER, accelXMax);
        }

        if (HasAccelYMin)
        {
          size += CodedOutputStream.computeInt32Size(ACCELYMIN_FIELD_NUMBER, accelYMin);
        }

        if (HasAccelYMax)
        {
          size += CodedOutputStream.computeInt32Size(ACCELYMAX_FIELD_NUMBER, accelYMax);
        }

        if (HasAccelZMin)
        {
          size += CodedOutputStream.computeInt32Size(ACCELZMIN_FIELD_NUMBER, accelZMin);
        }

        if (HasAccelZMax)
        {
          size += CodedOutputStream.computeInt32Size(ACCELZMAX_FIELD_NUMBER, accelZMax);
        }

        if (HasCompassCalFlag)
        {
          size += CodedOutputStream.computeUInt32Size(COMPASSCALFLAG_FIELD_NUMBER, (int) compassCalFlag);
        }

        if (HasFlirCoreType)
        {
          size += CodedOutputStream.computeUInt32Size(FLIRCORETYPE_FIELD_NUMBER, (int) flirCoreType);
        }

        // Storing the size and clearing updated together inside the lock lets the next call use
        // the fast path until a field changes again.
        memoizedSerializedSize = size;
        updated = false;
      }
      return size + unknownFieldSerializedSize;
    }

    /// <summary>
    /// Parses a whole byte array as one message with no length or address prefix. Delimited frames
    /// must have those stripped first.
    /// </summary>
    public static TicFactoryConfiguration ParseTicFactoryConfiguration(byte[] bytes)
    {
      CodedInputStream input = CodedInputStream.newInstance(bytes);
      return ParseTicFactoryConfiguration(input);
    }

    /// <summary>
    /// Parses only the bytes in the given window (offset and length) of a larger buffer.
    /// </summary>
    public static TicFactoryConfiguration ParseTicFactoryConfiguration(byte[] bytes, int offset, int length)
    {
      CodedInputStream input = CodedInputStream.newInstance(bytes, offset, length);
      return ParseTicFactoryConfiguration(input);
    }

    /// <summary>
    /// Reads from the stream until the coded input reports a zero tag.
    /// </summary>
    public static TicFactoryConfiguration ParseTicFactoryConfiguration(Stream stream)
    {
      CodedInputStream input = CodedInputStream.newInstance(stream);
      return ParseTicFactoryConfiguration(input);
    }

    /// <summary>
    /// Builds a new instance and loops over tags. A field that appears more than once keeps its
    /// last value, because each case simply assigns through the setter.
    /// </summary>
    private static TicFactoryConfiguration ParseTicFactoryConfiguration(CodedInputStream input)
    {
      TicFactoryConfiguration result = new TicFactoryConfiguration();
      // A tag of 0 ends the loop. That is how the coded input signals the end of the data.
      for (int tag = input.readTag(); tag != 0; tag = input.readTag())
      {
        switch (tag)
        {
          // Tag 8 is field 1 with varint encoding. The (uint) cast restores the unsigned value
          // from readUInt32's int result.
          case 8:
          {
            result.softwareVersionMajor = (uint) input.readUInt32();
            break;
          }
          case 16:
          {
            result.softwareVersionMinor = (uint) input.readUInt32();
            break;
          }
          // Tag 26 is field 3 as a length-delimited string. An empty string read here leaves
          // HasSerialNumber false.
          case 26:
          {
            result.serialNumber = input.readString();
            break;
          }
          case 32:
          {
            result.nfpaCompatibility = (uint) input.readUInt32();
            break;
          }
          case 40:
          {
            result.factoryFlag = (uint) input.readUInt32();
            break;
          }
          case 50:
          {
            result.factoryText = input.readString();
            break;
          }
          case 56:
          {
            // Any integer read is cast without range checking, so unknown model values are kept as
            // they are.
            result.tICtype = (TicModel) input.readEnum();
            break;
          }
          case 64:
          {
            result.equipmentList = (TicAccessories) input.readEnum();
            break;
          }
          // Tag 77 is field 9 with fixed32 encoding, matching writeFixed32 in Write.
          case 77:
          {
            result.specialBuildCodes = (uint) input.readFixed32();
            break;
          }
          case 80:
          {
            result.lcdBrightness = (uint) input.readUInt32();
            break;
          }
          case 88:
          {
            result.lcdContrast = (uint) input.readUInt32();
            break;
          }
          case 96:
          {
            result.temperatureSetPoint = input.readInt32();
            break;
          }
          case 104:
          {
            result.compassXMin = input.readInt32();
            break;
          }
          case 112:
          {
            result.compassXMax = input.readInt32();
            break;
          }
          case 120:
          {
            result.compassYMin = input.readInt32();
            break;
          }
          // Tag 128 is field 16 (16*8). From here on, tags need two bytes on the wire, but readTag
          // returns the full value, so the switch is unaffected.
          case 128:
          {
            result.compassYMax = input.readInt32();
            break;
          }
          case 136:
          {
            result.compassZMin = input.readInt32();
            break;
          }
          case 144:
          {
            result.compassZMax = input.readInt32();
            break;
          }
          case 152:
          {
            result.accelXMin = input.readInt32();
            break;
          }
          case 160:
          {
            result.accelXMax = input.readInt32();
            break;
          }
          case 168:
          {
            result.accelYMin = input.readInt32();
            break;
          }
          case 176:
          {
            result.accelYMax = input.readInt32();
            break;
          }
          case 184:
          {
            result.accelZMin = input.readInt32();
            break;
          }
          case 192:
          {
            result.accelZMax = input.readInt32();
            break;
          }
          case 200:
          {
            result.compassCalFlag = (uint) input.readUInt32();
            break;
          }
          case 208:
          {
            result.flirCoreType = (uint) input.readUInt32();
            break;
          }
          // Tags for unrecognised fields, or known fields with an unexpected wire type, are stored
          // as unknown fields. WriteUnknownFields re-emits them later.
          default:
          {
            result.ParseUnknownField(tag, input);
            break;
          }
        }
      }

      // The instance is returned with updated true and no cached size. Its first SerializedSize
      // call therefore computes the size in full.
      return result;
    }
  }

}
