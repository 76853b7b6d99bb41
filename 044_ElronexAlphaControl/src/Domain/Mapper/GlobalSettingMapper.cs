/*
 * Reads and writes the program's global settings, holding each value in a nullable field so the
 * database is read only on the first get. Each getter opens a short-lived
 * DatabaseRepository<GlobalSetting>, calls the matching per-setting read method and keeps the
 * result. Each setter writes the new value through SetSetting under its GlobalSettingOptions key
 * and only then updates the cached field. Invalidate empties every cache field so the next get of
 * each setting reads the database again.
 */
using Elronex.AlphaService.Database;
using Elronex.Library.Measures;
using System.ComponentModel.Composition;
using System.Globalization;

namespace Elronex.AlphaControl.Domain.Mapper
{
  /// <summary>
  /// Exported to MEF with a shared creation policy, so every importer from the same container gets
  /// one instance, and the cached values below are shared between all of them.
  /// </summary>
  [Export(typeof(IGlobalSettingMapper))]
  [PartCreationPolicy(CreationPolicy.Shared)]
  public class GlobalSettingMapper : IGlobalSettingMapper
  {
    /// <summary>
    /// Null means the value has not been loaded, or was cleared by Invalidate. Any non-null value
    /// is returned without touching the database.
    /// </summary>
    private GlobalSettingDisplayUserName? _displayUserName;
    public GlobalSettingDisplayUserName DisplayUserName
    {
      get
      {
        if (_displayUserName == null)
        {
          // The repository is created and disposed around this one read, so no connection stays
          // open between calls.
          using (var db = new DatabaseRepository<GlobalSetting>(true, true, true))
            _displayUserName = db.GetDisplayUserName();
        }
        // The field is non-null here, because it either held a value already or was just assigned
        // from the database read.
        return _displayUserName.Value;
      }
      set
      {
        // The value is stored as its general ("g") text form. The database write comes first, so
        // if SetSetting throws, the cache keeps the old value and stays in step with the stored
        // one.
        SetSetting(GlobalSettingOptions.DisplayUserName, value.ToString("g"));
        _displayUserName = value;
      }
    }

    private DisplayTimerType? _displayTimerType;
    public DisplayTimerType DisplayTimerType
    {
      get
      {
        if (_displayTimerType == null)
        {
          using (var db = new DatabaseRepository<GlobalSetting>(true, true, true))
            _displayTimerType = db.GetDisplayTimerType();
        }
        return _displayTimerType.Value;
      }
      set
      {
        SetSetting(GlobalSettingOptions.DisplayTimerType, value.ToString("g"));
        _displayTimerType = value;
      }
    }

    private PressureThresholdCompliance? _pressureThresholdCompliance;
    public PressureThresholdCompliance PressureThresholdCompliance
    {
      get
      {
        if (_pressureThresholdCompliance == null)
        {
          using (var db = new DatabaseRepository<GlobalSetting>(true, true, true))
            _pressureThresholdCompliance = db.GetPressureThresholdCompliance();
        }
        return _pressureThresholdCompliance.Value;
      }
      set
      {
        SetSetting(GlobalSettingOptions.PressureThresholdCompliance, value.ToString("g"));
        _pressureThresholdCompliance = value;
      }
    }

    private PressureThresholdNfpaAlarm? _pressureThresholdNfpaAlarm;
    public PressureThresholdNfpaAlarm PressureThresholdNfpaAlarm
    {
      get
      {
        if (_pressureThresholdNfpaAlarm == null)
        {
          using (var db = new DatabaseRepository<GlobalSetting>(true, true, true))
            _pressureThresholdNfpaAlarm = db.GetPressureThresholdNfpaAlarm();
        }
        return _pressureThresholdNfpaAlarm.Value;
      }
      set
      {
        SetSetting(GlobalSettingOptions.PressureThresholdNfpaAlarm, value.ToString("g"));
        _pressureThresholdNfpaAlarm = value;
      }
    }

    private TemperatureScale? _temperatureScale;
    public TemperatureScale TemperatureScale
    {
      get
      {
        if (_temperatureScale == null)
        {
          using (var db = new DatabaseRepository<GlobalSetting>(true, true, true))
            _temperatureScale = db.GetTemperatureScale();
        }
        return _temperatureScale.Value;
      }
      set
      {
        SetSetting(GlobalSettingOptions.TemperatureScale, value.ToString("g"));
        _temperatureScale = value;
      }
    }

    private PressureScale? _pressureScale;
    public PressureScale PressureScale
    {
      get
      {
        if (_pressureScale == null)
        {
          using (var db = new DatabaseRepository<GlobalSetting>(true, true, true))
            _pressureScale = db.GetPressureScale();
        }
        return _pressureScale.Value;
      }
      set
      {
        // This setter calls plain ToString() instead of passing the "g" format that the other
        // enum-style setters use.
        SetSetting(GlobalSettingOptions.PressureScale, value.ToString());
        _pressureScale = value;
      }
    }

    private int? _pressureDropPerMinute;
    public int PressureDropPerMinute
    {
      get
      {
        if (_pressureDropPerMinute == null)
        {
          using (var db = new DatabaseRepository<GlobalSetting>(true, true, true))
            _pressureDropPerMinute = db.GetPressureDropPerMinute();
        }
        return _pressureDropPerMinute.Value;
      }
      set
      {
        // Integers and booleans are passed to SetSetting unformatted, and GlobalSetting.SetValue
        // converts them to their stored form.
        SetSetting(GlobalSettingOptions.PressureDropPerMinute, value);
        _pressureDropPerMinute = value;
      }
    }

    private int? _minuteForRemaingTimeAlarm;
    public int MinuteForRemaingTimeAlarm
    {
      get
      {
        if (_minuteForRemaingTimeAlarm == null)
        {
          using (var db = new DatabaseRepository<GlobalSetting>(true, true, true))
            _minuteForRemaingTimeAlarm = db.GetMinuteForRemaingTimeAlarm();
        }
        return _minuteForRemaingTimeAlarm.Value;
      }
      set
      {
        SetSetting(GlobalSettingOptions.MinuteForRemaingTimeAlarm, value);
        _minuteForRemaingTimeAlarm = value;
      }
    }

    private int? _thresholdValueForPressureAlarm;
    public int ThresholdValueForPressureAlarm
    {
      get
      {
        if (_thresholdValueForPressureAlarm == null)
        {
          using (var db = new DatabaseRepository<GlobalSetting>( true, true, true))
            _thresholdValueForPressureAlarm = db.GetThresholdValueForPressureAlarm();
        }
        return _thresholdValueForPressureAlarm.Value;
      }
      set
      {
        SetSetting(GlobalSettingOptions.ThresholdValueForPressureAlarm, value);
        _thresholdValueForPressureAlarm = value;
      }
    }

    private bool? _isSingleEvacuationEnabled;
    public bool IsSingleEvacuationEnabled
    {
      get
      {
        if (_isSingleEvacuationEnabled == null)
        {
          using (var db = new DatabaseRepository<GlobalSetting>(true, true, true))
            _isSingleEvacuationEnabled = db.GetIsSingleEvacuationEnabled();
        }
        return _isSingleEvacuationEnabled.Value;
      }
      set
      {
        SetSetting(GlobalSettingOptions.IsSingleEvacuationEnabled, value);
        _isSingleEvacuationEnabled = value;
      }
    }

    private bool? _isAdditionalDevicesEnabled;
    public bool IsAdditionalDevicesEnabled
    {
      get
      {
        if (_isAdditionalDevicesEnabled == null)
        {
          using (var db = new DatabaseRepository<GlobalSetting>(true, true, true))
            _isAdditionalDevicesEnabled = db.GetIsAdditionalDevicesEnabled();
        }
        return _isAdditionalDevicesEnabled.Value;
      }
      set
      {
        SetSetting(GlobalSettingOptions.IsAdditionalDevicesEnabled, value);
        _isAdditionalDevicesEnabled = value;
      }
    }

    private int? _telemetryMiddlePressureThreshold;
    public int TelemetryMiddlePressureThreshold
    {
      get
      {
        if (_telemetryMiddlePressureThreshold == null)
        {
          using (var db = new DatabaseRepository<GlobalSetting>(true, true, true))
            _telemetryMiddlePressureThreshold = db.GetTelemetryMiddlePressureThreshold();
        }
        return _telemetryMiddlePressureThreshold.Value;
      }
      set
      {
        SetSetting(GlobalSettingOptions.TelemetryMiddlePressureThreshold, value);
        _telemetryMiddlePressureThreshold = value;
      }
    }

    private int? _telemetryLowPressureThreshold;
    public int TelemetryLowPressureThreshold
    {
      get
      {
        if (_telemetryLowPressureThreshold == null)
        {
          using (var db = new DatabaseRepository<GlobalSetting>(true, true, true))
            _telemetryLowPressureThreshold = db.GetTelemetryLowPressureThreshold();
        }
        return _telemetryLowPressureThreshold.Value;
      }
      set
      {
        SetSetting(GlobalSettingOptions.TelemetryLowPressureThreshold, value);
        _telemetryLowPressureThreshold = value;
      }
    }

    /// <summary>
    /// Clears every cached setting. The next get of each property then reads from the database, so
    /// values that were changed outside this instance become visible. Nothing is written here.
    /// </summary>
    public void Invalidate()
    {
      _displayUserName = null;
      _displayTimerType = null;
      _pressureThresholdCompliance = null;
      _pressureThresholdNfpaAlarm = null;
      _temperatureScale = null;
      _pressureScale = null;
      _pressureDropPerMinute = null;
      _minuteForRemaingTimeAlarm = null;
      _thresholdValueForPressureAlarm = null;
      _isSingleEvacuationEnabled = null;
      _isAdditionalDevicesEnabled = null;
      _telemetryMiddlePressureThreshold = null;
      _telemetryLowPressureThreshold = null;
    }

    /// <summary>
    /// Upserts one setting in the Global category. It looks up the row for the Global category and
    /// the option key. If none exists, it creates and inserts a row with that key, then sets the
    /// value on the found or new row and saves once. For example, the first call for a key with no
    /// row inserts it, and a later call for the same key updates that row.
    /// </summary>
    private static void SetSetting<T>(string option, T newValue)
    {
      using (var db = new DatabaseRepository<GlobalSetting>(true, true, true))
      {
        var list = db.Select(GlobalSettingCategory.Global, option);
        // A null result means this key has no row yet. This branch is what allows a setter to work
        // on a database that does not yet contain the setting.
        if (list == null)
        {
          list = new GlobalSetting { Category = GlobalSettingCategory.Global, Key = option };
          db.Insert(list);
        }
        // The value is set after the insert, and the one SaveChanges call that follows covers both
        // new and existing rows. A null CultureInfo is passed through, so the choice of formatting
        // is left to SetValue.
        list.SetValue(newValue, (CultureInfo)null);
        db.SaveChanges();
      }
    }
  }
}
