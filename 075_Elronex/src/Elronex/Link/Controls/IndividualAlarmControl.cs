/*
 * Presents one alarm's enabled flag, latch flag and threshold for editing, writing each change
 * straight into the AlarmStats object passed in. A clone taken at construction serves as the
 * baseline: HasChanged compares against it, and OnChanged raises Changed only while the two
 * differ. The threshold box shows Scale times the sensor's ResolutionFactor; on validation the
 * typed value is clipped to the alarm limits, reformatted, and divided back into an integer Scale.
 * The file also holds the designer layout for this control and for CalibrationControl.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Elronex.Internationalization;
using Elronex.Stellar;
using System.Globalization;
using Elronex.Stellar.Limits;
using Elronex.Stellar.Primitives;
using Elronex.Detector;

namespace Elronex.Link.Controls
{
	public partial class IndividualAlarmControl: UserControl
	{
		private readonly AlarmStats originalStats;
		/// <summary>
		/// The caller's object, edited in place, so the caller sees every edit;
		/// CloneCurrentAlarmStats hands out an independent copy.
		/// </summary>
		private readonly AlarmStats alarmStats;
		private readonly GasSensor sensor;
		private readonly GasDetector detector;

		public bool HasChanged
		{
			get
			{
				return AlarmStats.AreNotEqual(this.originalStats, this.alarmStats);
			}
		}

		public IndividualAlarmControl(AlarmStats alarmStats, GasSensor sensor, GasDetector detector)
		{
			// The clone is taken before any handler is wired, so the baseline holds exactly the
			// values passed in.
			this.originalStats = (AlarmStats) alarmStats.Clone();
			this.alarmStats = alarmStats;
			this.sensor = sensor;
			this.detector = detector;
			this.InitializeComponent();

			// The group caption is the localized string keyed by the alarm type's enum name.
			this.grpBox.Text = ResourceStrings.GetString(Enum.GetName(typeof(AlarmType), alarmStats.AlarmType));
			
			this.ckBoxLatched.Text = ResourceStrings.GetString("resLatch");
			this.ckBoxLatched.Checked = alarmStats.Latched;
			this.ckBoxLatched.CheckedChanged += this.LatchBoxCheckedChanged;
			this.ckBoxLatched.Enabled = ShouldAllowStelOrTwaChanges(alarmStats.AlarmType, detector);

			this.ckBoxEnabled.Text = ResourceStrings.GetString("resEnable");
			this.ckBoxEnabled.Checked = alarmStats.Enabled;
			this.ckBoxEnabled.CheckedChanged += this.EnabledBoxCheckedChanged;

			this.maskTxtBoxScale.TextAlign = HorizontalAlignment.Center;
			var format = GasConcentrationNumberFormat.GetNumberFormatForGasChannel(sensor.SensorInfo.UnitLabel);
			// Example: Scale 25 with ResolutionFactor 0.1 is displayed as 2.5, in the number
			// format for the sensor's unit.
			this.maskTxtBoxScale.Text = ResourceStrings.FormatNumber(format, alarmStats.Scale*sensor.SensorInfo.ResolutionFactor);
			this.maskTxtBoxScale.Validating += this.MaskedTextBoxValidating;

			this.ckBoxEnabled.Checked = alarmStats.Enabled;
			this.maskTxtBoxScale.Enabled = alarmStats.Enabled;
			// The enable box is locked when device rules forbid toggling, while the scale box
			// still follows the stored Enabled state.
			this.ckBoxEnabled.Enabled = DeviceRuleHelper.CanToggleAlarmEnable(detector);
		}

		/// <summary>
		/// STEL and TWA each have their own latch rule; every other alarm type uses the general
		/// latch rule.
		/// </summary>
		private static bool ShouldAllowStelOrTwaChanges(AlarmType alarmType, GasDetector gasDetector)
		{
			bool latchEnabled;
			if (alarmType == AlarmType.STEL)
			{
				latchEnabled = DeviceRuleHelper.CanChangeStelLatch(gasDetector);
			}
			else if (alarmType == AlarmType.TWA)
			{
				latchEnabled = DeviceRuleHelper.CanChangeTwaLatch(gasDetector);
			}
			else
			{
				latchEnabled = DeviceRuleHelper.CanLatchAny(gasDetector);
			}
			return latchEnabled;
		}

		#region Changed event and handler add/remove

		/// <summary>
		/// Static, so one lock is shared by every instance for handler add and remove.
		/// </summary>
		private static readonly object syncLock = new object();
		public event EventHandler<EventArgs> Changed
		{
			add
			{
				// lockTaken ensures Monitor.Exit runs only if the lock was actually acquired.
				bool lockTaken = false;
				try
				{
					Monitor.Enter(syncLock, ref lockTaken);
					this.setChangedHandler += value;
				}
				finally
				{
					if (lockTaken) { Monitor.Exit(syncLock); }
				}
			}
			remove
			{
				bool lockTaken = false;
				try
				{
					Monitor.Enter(syncLock, ref lockTaken);
					if (this.setChangedHandler != null)
					{
						this.setChangedHandler -= value;
					}
				}
				finally
				{
					if (lockTaken) { Monitor.Exit(syncLock); }
				}
			}
		}

		private EventHandler<EventArgs> setChangedHandler;

		/// <summary>
		/// Toggling a box and back leaves the stats equal to the baseline, so no notification is
		/// sent.
		/// </summary>
		private void OnChanged()
		{
			if (!this.HasChanged) 
                return;
			if (this.setChangedHandler != null)
			{
				this.setChangedHandler(this, new EventArgs());
			}
		}
		#endregion

		public void SetError(bool errorState)
		{
			// Red marks an out-of-limit threshold; otherwise the system WindowText colour is
			// restored.
			this.maskTxtBoxScale.ForeColor = errorState ? Color.Red : Color.FromName("WindowText");
		}

		public AlarmStats CloneCurrentAlarmStats()
		{
			return (AlarmStats) this.alarmStats.Clone();
		}

		private void EnabledBoxCheckedChanged(object sender, EventArgs e)
		{
			// The stats are updated even when toggling is not allowed; only the dependent
			// controls' enabling is gated by the device rule.
			this.alarmStats.Enabled = this.ckBoxEnabled.Checked;
			if (DeviceRuleHelper.CanToggleAlarmEnable(this.detector))
			{
				if (ckBoxEnabled.Checked)
				{
					// Re-enabling restores the latch box through the alarm-type rule rather than
					// simply enabling it.
					this.ckBoxLatched.Enabled = ShouldAllowStelOrTwaChanges(this.alarmStats.AlarmType, this.detector);
					this.maskTxtBoxScale.Enabled = true;
				}
				else
				{
					this.ckBoxLatched.Enabled = false;
					this.maskTxtBoxScale.Enabled = false;
				}
			}
			this.OnChanged();
		}

		private void LatchBoxCheckedChanged(object sender, EventArgs e)
		{
			this.alarmStats.Latched = this.ckBoxLatched.Checked;
			this.OnChanged();
		}

		private void MaskedTextBoxValidating(object sender, CancelEventArgs e)
		{
			// For AlarmType.None the text is neither clipped nor copied into Scale, but OnChanged
			// still runs.
			if (this.alarmStats.AlarmType != AlarmType.None)
				this.ValidateMaskAndClip();
			this.OnChanged();
		}

		/// <summary>
		/// Converts the displayed concentration back to an integer Scale. Unparseable text yields
		/// 0. Example: "2.54" with ResolutionFactor 0.1 gives 25.4, which rounds to 25; exact
		/// midpoints round to even.
		/// </summary>
		private int GetThreshold(string text)
		{
			CultureInfo culture = ResourceStrings.GetCurrentResourceCulture();
			var numberFormatInfo = culture.NumberFormat;
			double value;
			double.TryParse(text, NumberStyles.Number, numberFormatInfo, out value);

			var scale = value/this.sensor.SensorInfo.ResolutionFactor;
			double rounded = Math.Round(scale);
			int threshold = (int)rounded;
			return threshold;
		}

		/// <summary>
		/// The text is clipped and reformatted before Scale is computed from it, so the stored
		/// Scale matches the value actually shown. Unparseable text enters clipping as 0.
		/// </summary>
		private void ValidateMaskAndClip()
		{
			double thresholdVal;
			CultureInfo culture = ResourceStrings.GetCurrentResourceCulture();
			var numberFormatInfo = culture.NumberFormat;
			double.TryParse(this.maskTxtBoxScale.Text, NumberStyles.Number, numberFormatInfo, out thresholdVal);
            var format = GasConcentrationNumberFormat.GetNumberFormatForGasChannel(this.sensor.SensorInfo.UnitLabel);
            var clippedValue = DeviceRuleHelper.ClipToLimit(RangeType.Alarm, thresholdVal, sensor.SensorInfo, detector.ModelName, sensor.Limits);

			this.maskTxtBoxScale.Text = ResourceStrings.FormatNumber(format, clippedValue);
			this.alarmStats.Scale = GetThreshold(this.maskTxtBoxScale.Text);
		}
	}

	partial class IndividualAlarmControl
    {
        private System.Windows.Forms.GroupBox grpBox;
        private System.Windows.Forms.MaskedTextBox maskTxtBoxScale;
        private System.Windows.Forms.CheckBox ckBoxLatched;
        private System.Windows.Forms.CheckBox ckBoxEnabled;
 
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Places the enable box at the left, the threshold box in the middle and the latch box at
        /// the right, all inside one group box.
        /// </summary>
        private void InitializeComponent() {
            this.grpBox = new System.Windows.Forms.GroupBox();
            this.maskTxtBoxScale = new System.Windows.Forms.MaskedTextBox();
            this.ckBoxLatched = new System.Windows.Forms.CheckBox();
            this.ckBoxEnabled = new System.Windows.Forms.CheckBox();
            this.grpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBox
            // 
            this.grpBox.Controls.Add(this.maskTxtBoxScale);
            this.grpBox.Controls.Add(this.ckBoxLatched);
            this.grpBox.Controls.Add(this.ckBoxEnabled);
            this.grpBox.Location = new System.Drawing.Point(3, 3);
            this.grpBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.grpBox.Name = "grpBox";
            this.grpBox.Size = new System.Drawing.Size(331, 53);
            this.grpBox.TabIndex = 0;
            this.grpBox.TabStop = false;
            this.grpBox.Text = "Alarm Name";
            // 
            // maskTxtBoxScale
            // 
            this.maskTxtBoxScale.Location = new System.Drawing.Point(115, 18);
            this.maskTxtBoxScale.Name = "maskTxtBoxScale";
            this.maskTxtBoxScale.Size = new System.Drawing.Size(100, 20);
            this.maskTxtBoxScale.TabIndex = 1;
            // 
            // ckBoxLatched
            // 
            this.ckBoxLatched.AutoSize = true;
            this.ckBoxLatched.Location = new System.Drawing.Point(258, 20);
            this.ckBoxLatched.Name = "ckBoxLatched";
            this.ckBoxLatched.Size = new System.Drawing.Size(65, 17);
            this.ckBoxLatched.TabIndex = 2;
            this.ckBoxLatched.Text = "Latched";
            this.ckBoxLatched.UseVisualStyleBackColor = true;
            // 
            // ckBoxEnabled
            // 
            this.ckBoxEnabled.AutoSize = true;
            this.ckBoxEnabled.Location = new System.Drawing.Point(7, 20);
            this.ckBoxEnabled.Name = "ckBoxEnabled";
            this.ckBoxEnabled.Size = new System.Drawing.Size(65, 17);
            this.ckBoxEnabled.TabIndex = 0;
            this.ckBoxEnabled.Text = "Enabled";
            this.ckBoxEnabled.UseVisualStyleBackColor = true;
            // 
            // IndividualAlarmControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBox);
            this.Name = "IndividualAlarmControl";
            this.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.Size = new System.Drawing.Size(351, 61);
            this.grpBox.ResumeLayout(false);
            this.grpBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
	partial class CalibrationControl
    {
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.MaskedTextBox maskedTextBox1;
        private System.Windows.Forms.Label lblUnitType;
        private System.Windows.Forms.Label lblCellLabel;
        #region Component Designer generated code
        
        private System.ComponentModel.IContainer components = null;
        
        #region Dispose
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        
        #endregion

        /// <summary>
        /// Builds a one-row table with three roughly equal columns: gas label, unit label and
        /// concentration box. The box's Validating event is wired here to the clipping handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.maskedTextBox1 = new System.Windows.Forms.MaskedTextBox();
            this.lblUnitType = new System.Windows.Forms.Label();
            this.lblCellLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.4F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.6F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.8F));
            this.tableLayoutPanel1.Controls.Add(this.lblCellLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.maskedTextBox1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblUnitType, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(500, 28);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // maskedTextBox1
            // 
            this.maskedTextBox1.Location = new System.Drawing.Point(333, 3);
            this.maskedTextBox1.Name = "maskedTextBox1";
            this.maskedTextBox1.Size = new System.Drawing.Size(75, 20);
            this.maskedTextBox1.TabIndex = 5;
            this.maskedTextBox1.Validating += new System.ComponentModel.CancelEventHandler(this.maskedTextBox1_Validating);
            // 
            // lblUnitType
            // 
            this.lblUnitType.AutoSize = true;
            this.lblUnitType.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblUnitType.Location = new System.Drawing.Point(170, 5);
            this.lblUnitType.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblUnitType.Name = "lblUnitType";
            this.lblUnitType.Size = new System.Drawing.Size(157, 13);
            this.lblUnitType.TabIndex = 7;
            this.lblUnitType.Text = "UnitType";
            // 
            // lblCellLabel
            // 
            this.lblCellLabel.AutoSize = true;
            this.lblCellLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCellLabel.Location = new System.Drawing.Point(3, 5);
            this.lblCellLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblCellLabel.Name = "lblCellLabel";
            this.lblCellLabel.Size = new System.Drawing.Size(161, 13);
            this.lblCellLabel.TabIndex = 8;
            this.lblCellLabel.Text = "GasLabel";
            // 
            // CalibrationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CalibrationControl";
            this.Size = new System.Drawing.Size(500, 28);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
