namespace Elronex.Link.Controls
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Construction;
    using Detector;
    using Internationalization;
    using Stellar;
    using Stellar.Data;
    using Stellar.Primitives;

    /// <summary>
    /// Handles all Alarm settings for the table,
    /// including the instantiation and linking up all AlarmBoxes.
    /// </summary>
    public sealed class SensorAlarmsControl:UserControl
    {
        /// <summary>
        /// The detector the alarms belong to.
        /// </summary>
        private GasDetector currentDetector;

        /// <summary>
        /// Settings of the first alarm.
        /// </summary>
        private AlarmStats alarm1Stats;

        /// <summary>
        /// Settings of the second alarm.
        /// </summary>
        private AlarmStats alarm2Stats;

        /// <summary>
        /// Settings of the third alarm.
        /// </summary>
        private AlarmStats alarm3Stats;

        /// <summary>
        /// Settings of the fourth alarm.
        /// </summary>
        private AlarmStats alarm4Stats;

        /// <summary>
        /// Vertical position for the next alarm box.
        /// </summary>
        private int controlsHeight;

        /// <summary>
        /// Total height of the control.
        /// </summary>
        private int windowHeight;

        /// <summary>
        /// All alarm settings of the current sensor.
        /// </summary>
        private readonly List<AlarmStats> alarmStatsCollection = new List<AlarmStats>();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Gets or sets Sensor.
        /// </summary>
        public GasSensor Sensor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether DataChanged.
        /// </summary>
        public bool DataChanged { get; set; }

        /// <summary>
        /// Gets the alarm threshold1.
        /// </summary>        
        public int AlarmThreshold1
        {
            get
            {
                // The stats fields are null until CustomInitialize or ReLoadAlarmData has run.
                return alarm1Stats.Scale;
            }
        }

        /// <summary>
        /// Gets the alarm threshold2.
        /// </summary>        
        public int AlarmThreshold2
        {
            get
            {
                return alarm2Stats.Scale;
            }
        }

        /// <summary>
        /// Gets the alarm threshold3.
        /// </summary>        
        public int AlarmThreshold3
        {
            get
            {
                return alarm3Stats.Scale;
            }
        }

        /// <summary>
        /// Gets the alarm threshold4.
        /// </summary>        
        public int AlarmThreshold4
        {
            get
            {
                return alarm4Stats.Scale;
            }
        }

        /// <summary>
        /// Gets the type of the alarm1.
        /// </summary>        
        public AlarmType AlarmType1
        {
            get
            {
                return alarm1Stats.AlarmType;
            }
        }

        /// <summary>
        /// Gets the type of the alarm2.
        /// </summary>        
        public AlarmType AlarmType2
        {
            get
            {
                return alarm2Stats.AlarmType;
            }
        }

        /// <summary>
        /// Gets the type of the alarm3.
        /// </summary>        
        public AlarmType AlarmType3
        {
            get
            {
                return alarm3Stats.AlarmType;
            }
        }

        /// <summary>
        /// Gets the type of the alarm4.
        /// </summary>        
        public AlarmType AlarmType4
        {
            get
            {
                return alarm4Stats.AlarmType;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [enable1].
        /// </summary>        
        public bool Enable1
        {
            get
            {
                return alarm1Stats.Enabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [enable2].
        /// </summary>        
        public bool Enable2
        {
            get
            {
                return alarm2Stats.Enabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [enable3].
        /// </summary>        
        public bool Enable3
        {
            get
            {
                return alarm3Stats.Enabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [enable4].
        /// </summary>        
        public bool Enable4
        {
            get
            {
                return alarm4Stats.Enabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [latch1].
        /// </summary>        
        public bool Latch1
        {
            get
            {
                return alarm1Stats.Latched;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [latch2].
        /// </summary>        
        public bool Latch2
        {
            get
            {
                return alarm2Stats.Latched;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [latch3].
        /// </summary>        
        public bool Latch3
        {
            get
            {
                return alarm3Stats.Latched;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [latch4].
        /// </summary>        
        public bool Latch4
        {
            get
            {
                return alarm4Stats.Latched;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorAlarmsControl"/> class.
        /// </summary>
        /// <param name="owner">The owning form.</param>
        public SensorAlarmsControl(IWin32Window owner)
        {
            // The owner must be a Form, or this cast throws. Its font is applied before
            // InitializeComponent so that font-based auto scaling starts from the owner's font.
            this.Font = ((Form)owner).Font;
            InitializeComponent();
            Disposed += ControlDisposed;
        }

        /// <summary>
        /// Reloads the data.
        /// </summary>
        /// <param name="detector">The dev type.</param>
        public void ReLoadAlarmData(GasDetector detector, AlarmData data)
        {
            currentDetector = detector;
            // The stats come from the Sensor property, which must already be set.
            CreateAllAlarmStats(Sensor);
            ResetControl();
            // Boxes are created after ResetControl so that stacking starts from zero.
            CreateAllAlarmBoxes(new[] { alarm1Stats, alarm2Stats, alarm3Stats, alarm4Stats });
            // The flag is cleared after the reload so that a newly loaded sensor starts unchanged.
            SetChanged(false);
        }

        private void CreateAllAlarmBoxes(params AlarmStats[] stats)
        {
            foreach (AlarmStats stat in stats)
            {
                CreateAlarmBox(stat);
            }
        }

        private void CreateAllAlarmStats(GasSensor sensor)
        {
            alarm1Stats = CreateStats(sensor.Alarms.Alarm1);
            alarm2Stats = CreateStats(sensor.Alarms.Alarm2);
            alarm3Stats = CreateStats(sensor.Alarms.Alarm3);
            alarm4Stats = CreateStats(sensor.Alarms.Alarm4);
            // Clearing first keeps the collection at exactly four entries in slot order, so a
            // repeated load does not append duplicates.
            alarmStatsCollection.Clear();
            alarmStatsCollection.Add(alarm1Stats);
            alarmStatsCollection.Add(alarm2Stats);
            alarmStatsCollection.Add(alarm3Stats);
            alarmStatsCollection.Add(alarm4Stats);
        }

        /// <summary>
        /// Initializes the custom.
        /// </summary>
        /// <param name="sensor">The sensor.</param>
        /// <param name="devType">Type of the dev.</param>
        public void CustomInitialize(GasSensor sensor, GasDetector devType )
        {
            currentDetector = devType;
            Sensor = sensor;
            CreateAllAlarmStats(Sensor);
            ResetControl();
            CreateAllAlarmBoxes(new[] { alarm1Stats, alarm2Stats, alarm3Stats, alarm4Stats });
            SetChanged(false);
        }

        private void ResetControl()
        {
            // Boxes are removed from a copy of the collection, because removing from Controls
            // while enumerating it would break the enumeration.
            Control[] copy = new Control[Controls.Count];
            Controls.CopyTo(copy, 0);
            foreach (Control c in copy)
            {
                var alarm = c as IndividualAlarmControl;
                if (alarm != null)
                {
                    // Unhooked so that a removed box can no longer set DataChanged.
                    alarm.Changed -= AlarmControlChanged;
                    Controls.Remove(alarm);
                }
            }

            // Both offsets restart at zero so the next set of boxes stacks from the top again.
            controlsHeight = 0;
            windowHeight = 0;
        }

        private static AlarmStats CreateStats(Alarm alarm)
        {
            var stats = new AlarmStats(alarm.AlarmType)
                            {
                                Enabled = alarm.Enable,
                                Latched = alarm.Latch,
                                Scale = alarm.Scale
                            };
            return stats;
        }


        private void SetChanged(bool changed)
        {
            DataChanged = changed;
        }

        private void CreateAlarmBox(AlarmStats stats)
        {
            // A slot of type None gets no box. Its stats still stay in the collection and still
            // back the threshold, type, enable and latch properties.
            if (stats.AlarmType == AlarmType.None) return;
            var alarm = new IndividualAlarmControl(stats, Sensor ,currentDetector)
                            {
                                Location = new System.Drawing.Point(2, controlsHeight)
                            };
            alarm.Changed += AlarmControlChanged;
            Controls.Add(alarm);
            // Boxes stack vertically. The control takes the width of the last box and the summed
            // height of all boxes.
            controlsHeight += alarm.Height;
            windowHeight += alarm.Height;
            Size = new System.Drawing.Size(alarm.Width, windowHeight);
        }

        internal bool CheckValid()
        {
            IndividualAlarmControl context;
            foreach (object control in Controls)
            {
                if (control is IndividualAlarmControl)
                {
                    context = control as IndividualAlarmControl;
                    // Every box gets the same result, so validation stops at the first box. Only
                    // that box is marked and only one message is shown. With no boxes, the result
                    // is true and no rule runs.
                    if (CheckAlarmBounds(context))
                    {
                        return false;                        
                    }
                }
            }
            return true;
        }

        private void AlarmControlChanged(object sender, System.EventArgs e)
        {
            IndividualAlarmControl c = (IndividualAlarmControl)sender;
            // DataChanged is only ever set to true here. It is cleared only by CustomInitialize or
            // ReLoadAlarmData.
            if (c.HasChanged)
            {
                SetChanged(true);
            }
        }

        /// <summary>
        /// Returns true when the settings are invalid. The rules are checked against all of this
        /// control's alarm stats, not just the given box; the box only receives the error mark.
        /// Only one rule family applies, in the order oxygen, deficiency, exposure.
        /// </summary>
        private bool CheckAlarmBounds(IndividualAlarmControl control)
        {
            bool isError = false;
            try
            {
                control.SuspendLayout();
                // Clears any error mark left by an earlier check before the rules run again.
                control.SetError(false);
                
                if (Sensor.IsOxygenSensor())
                {
                    CheckOxygenLimits();
                }
                else if (HasDeficiencyArmedSensor())
                    CheckDeficiency();
                else if (HasExposureArmedSensor())
                    CheckExposure();
            }
            catch (InvalidAlarmExceptionException ex)
            {
                var box = NMessageBoxFactory.GetOkBox(Font, ex.Message);
                box.Show();
                control.SetError(true);
                isError = true;
            }
            finally
            {
                // Runs even when a rule throws, so the box's layout is never left suspended.
                control.ResumeLayout(true);
            }
            return isError;
        }

        private void CheckOxygenLimits()
        {
            // Uses slots 1 and 2 whatever their alarm types are. When both are enabled, alarm 1
            // must be strictly below alarm 2: 19 and 23 pass, 20 and 20 fail.
            if (alarm1Stats.Enabled && 
                alarm2Stats.Enabled &&
                alarm1Stats.Scale >= alarm2Stats.Scale)
            {
                string message = ResourceStrings.GetString("ILLEGAL_OXYGEN_ALARM_VALUE");
                throw new InvalidAlarmExceptionException(message);
            }
        }

        private bool HasExposureArmedSensor()
        {
            // True when at least one slot has either exposure type. The pair need not be complete.
            AlarmStats result = alarmStatsCollection.Find(
                stat => 
                    stat.AlarmType == AlarmType.ExposureWarn ||
                    stat.AlarmType == AlarmType.ExposureAlarm);
            return result != null;
        }

        private bool HasDeficiencyArmedSensor()
        {
            AlarmStats result = alarmStatsCollection.Find(
                stat =>
                    stat.AlarmType == AlarmType.DeficiencyWarn ||
                    stat.AlarmType == AlarmType.DeficiencyAlarm);
            return result != null;
        }


        private void CheckExposure()
        {
            // Applies only when there is both an exposure alarm and an exposure warning stat,
            // because Find returns null for a missing type.
            var limit = GetStatWithAlarmType(AlarmType.ExposureAlarm);
            var warn = GetStatWithAlarmType(AlarmType.ExposureWarn);
            // The check only applies when both are enabled. The warning must be strictly below the
            // limit: 25 and 50 pass, 50 and 50 fail.
            if (warn != null && limit != null && warn.Enabled && limit.Enabled)
                if(warn.Scale >= limit.Scale)
                {
                    string message = ResourceStrings.GetString("EXPOSURE_WARNING_MUST_BE_LOWER");
                    throw new InvalidAlarmExceptionException(message);
                }
            
        }

        private void CheckDeficiency()
        {
            var limit = GetStatWithAlarmType(AlarmType.DeficiencyAlarm);
            var warn = GetStatWithAlarmType(AlarmType.DeficiencyWarn);
            // This rule is reversed from exposure. The warning must be strictly above the alarm: a
            // warning of 20 with an alarm of 18 passes, 18 and 18 fail.
            if (warn != null && limit != null && warn.Enabled && limit.Enabled)
                if (warn.Scale <= limit.Scale)
                {
                    string message = ResourceStrings.GetString("DEFICIENCY_ALARM_MUST_BE_LOWER");
                    throw new InvalidAlarmExceptionException(message);
                } 
        }

        private AlarmStats GetStatWithAlarmType(AlarmType alarmType)
        {
            // Returns the first match in slot order 1 to 4, or null when no stat has the type.
            return alarmStatsCollection.Find(s => s.AlarmType == alarmType);
        }

        /// <summary>
        /// Controls the disposed.
        /// </summary>
        private void ControlDisposed(object sender, System.EventArgs e)
        {
            // Unhooks the remaining boxes and this handler so that no Changed event reaches a
            // disposed control.
            foreach (Control c in Controls)
            {
                var alarm = c as IndividualAlarmControl;
                if (alarm != null)
                {
                    alarm.Changed -= AlarmControlChanged;
                }
            }
            Disposed -= ControlDisposed;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // SensorAlarmsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            Name = "SensorAlarmsControl";
            Size = new System.Drawing.Size(0, 0);
            ResumeLayout(false);
        }
        #endregion

        
    }

    /// <summary>
    /// Data Class that holds all minute details for an alarm
    /// </summary>
    public class AlarmStats : System.ICloneable
    {
        /// <summary>
        /// Gets the type of the alarm.
        /// </summary>
        public AlarmType AlarmType { get; private set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether [enabled].
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [latched].
        /// </summary>
        public bool Latched { get; set; }

        /// <summary>
        /// Gets or sets the scale.
        /// </summary>
        public int Scale { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AlarmStats"/> has error.
        /// </summary>
        public bool HasError { get; set; }

        public AlarmStats(AlarmType type)
        {
            AlarmType = type;
        }

        /// <summary>
        /// Determines whether the specified values are equal.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="b">The b.</param>
        /// <returns>
        /// <c>true</c> if the specified a is equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool AreEqual(AlarmStats a, AlarmStats b)
        {
            // HasError is part of the comparison, so a change in error state alone counts as a
            // difference. Neither argument may be null.
            return
                a.AlarmType == b.AlarmType &&
                a.Enabled == b.Enabled &&
                a.Latched == b.Latched &&
                a.Scale == b.Scale &&
                a.HasError == b.HasError;
        }

        /// <summary>
        /// Determines whether the specified values are not  equal.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="b">The b.</param>
        /// <returns>
        /// <c>true</c> if the specified a is not equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool AreNotEqual(AlarmStats a, AlarmStats b)
        {
            return AreEqual(a,b) == false;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>the object that was cloned</returns>
        public object Clone()
        {
            // This is a shallow, member-by-member copy.
            return MemberwiseClone();
        }
    }

}
