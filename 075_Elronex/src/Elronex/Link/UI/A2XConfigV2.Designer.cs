using Elronex.Link.Controls;

namespace Elronex.Link.UI
{
  partial class A2XConfigV2
  {
    #region Infrastructure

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

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(A2XConfigV2));
      this.detectorLabel = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.configBanner = new System.Windows.Forms.PictureBox();
      this.comBacklight = new global::Elronex.Link.Controls.BacklightComboBox();
      this.gbBacklight = new System.Windows.Forms.GroupBox();
      this.btClose = new Nevron.UI.WinForm.Controls.NButton();
      this.btRefresh = new Nevron.UI.WinForm.Controls.NButton();
      this.btUpdate = new Nevron.UI.WinForm.Controls.NButton();
      this.gbOptions = new System.Windows.Forms.GroupBox();
      this.cbAutoSleepMode = new System.Windows.Forms.CheckBox();
      this.cbMotionAlarm = new System.Windows.Forms.CheckBox();
      this.cbPersistentAlarm = new System.Windows.Forms.CheckBox();
      this.cbUnitsHiding = new System.Windows.Forms.CheckBox();
      this.cbComplianceMode = new System.Windows.Forms.CheckBox();
      this.cbOperatingBeep = new System.Windows.Forms.CheckBox();
      this.cbAlwaysOnMode = new System.Windows.Forms.CheckBox();
      this.cbFlowTest = new System.Windows.Forms.CheckBox();
      this.cbLed = new System.Windows.Forms.CheckBox();
      this.cbFreshAir = new System.Windows.Forms.CheckBox();
      this.nudCalDays = new System.Windows.Forms.NumericUpDown();
      this.gbLabel = new System.Windows.Forms.GroupBox();
      this.lbCompany = new System.Windows.Forms.Label();
      this.txCompany = new System.Windows.Forms.TextBox();
      this.txDepartment = new System.Windows.Forms.TextBox();
      this.lbDepartment = new System.Windows.Forms.Label();
      this.txName = new System.Windows.Forms.TextBox();
      this.lbName = new System.Windows.Forms.Label();
      this.gbPeriodic = new System.Windows.Forms.GroupBox();
      this.comPeriodic = new global::Elronex.Link.Controls.PeriodicIntervalComboBox();
      this.cbAverage = new System.Windows.Forms.CheckBox();
      this.cbPeak = new System.Windows.Forms.CheckBox();
      this.cbCalDue = new System.Windows.Forms.CheckBox();
      this.gbCalibration = new System.Windows.Forms.GroupBox();
      this.gbStartupPages = new System.Windows.Forms.GroupBox();
      this.cbUiStealthGasType = new System.Windows.Forms.CheckBox();
      this.cbUiLastCal = new System.Windows.Forms.CheckBox();
      this.cbUiCalGasVal = new System.Windows.Forms.CheckBox();
      this.cbUiStelAlarm = new System.Windows.Forms.CheckBox();
      this.cbUiTwaAlarm = new System.Windows.Forms.CheckBox();
      this.cbUiLowAlarm = new System.Windows.Forms.CheckBox();
      this.cbUiHighAlarm = new System.Windows.Forms.CheckBox();
      this.cbUiStealthModeWarning = new System.Windows.Forms.CheckBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.cbUiStel = new System.Windows.Forms.CheckBox();
      this.cbUiTwa = new System.Windows.Forms.CheckBox();
      this.cbUiMax = new System.Windows.Forms.CheckBox();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.configBanner)).BeginInit();
      this.gbBacklight.SuspendLayout();
      this.gbOptions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudCalDays)).BeginInit();
      this.gbLabel.SuspendLayout();
      this.gbPeriodic.SuspendLayout();
      this.gbCalibration.SuspendLayout();
      this.gbStartupPages.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // detectorLabel
      // 
      this.detectorLabel.AutoSize = true;
      this.detectorLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.detectorLabel.Location = new System.Drawing.Point(100, 25);
      this.detectorLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.detectorLabel.Name = "detectorLabel";
      this.detectorLabel.Size = new System.Drawing.Size(0, 42);
      this.detectorLabel.TabIndex = 0;
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.White;
      this.panel1.Controls.Add(this.configBanner);
      this.panel1.Controls.Add(this.detectorLabel);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(799, 101);
      this.panel1.TabIndex = 22;
      // 
      // configBanner
      // 
      this.configBanner.Image = ((System.Drawing.Image)(resources.GetObject("configBanner.Image")));
      this.configBanner.InitialImage = ((System.Drawing.Image)(resources.GetObject("configBanner.InitialImage")));
      this.configBanner.Location = new System.Drawing.Point(4, 4);
      this.configBanner.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.configBanner.Name = "configBanner";
      this.configBanner.Size = new System.Drawing.Size(88, 93);
      this.configBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.configBanner.TabIndex = 1;
      this.configBanner.TabStop = false;
      // 
      // comBacklight
      // 
      this.comBacklight.FormattingEnabled = true;
      this.comBacklight.Location = new System.Drawing.Point(12, 30);
      this.comBacklight.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.comBacklight.Name = "comBacklight";
      this.comBacklight.Size = new System.Drawing.Size(235, 25);
      this.comBacklight.TabIndex = 0;
      // 
      // gbBacklight
      // 
      this.gbBacklight.Controls.Add(this.comBacklight);
      this.gbBacklight.Location = new System.Drawing.Point(277, 339);
      this.gbBacklight.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.gbBacklight.Name = "gbBacklight";
      this.gbBacklight.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.gbBacklight.Size = new System.Drawing.Size(257, 75);
      this.gbBacklight.TabIndex = 21;
      this.gbBacklight.TabStop = false;
      this.gbBacklight.Text = "Backlight";
      // 
      // btClose
      // 
      this.btClose.Location = new System.Drawing.Point(587, 557);
      this.btClose.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.btClose.Name = "btClose";
      this.btClose.Size = new System.Drawing.Size(199, 42);
      this.btClose.TabIndex = 19;
      this.btClose.Tag = "NoClose";
      this.btClose.Text = "Close";
      this.btClose.UseVisualStyleBackColor = false;
      this.btClose.Click += new System.EventHandler(this.CloseClick);
      // 
      // btRefresh
      // 
      this.btRefresh.Location = new System.Drawing.Point(220, 558);
      this.btRefresh.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.btRefresh.Name = "btRefresh";
      this.btRefresh.Size = new System.Drawing.Size(199, 42);
      this.btRefresh.TabIndex = 18;
      this.btRefresh.Text = "Refresh";
      this.btRefresh.UseVisualStyleBackColor = false;
      this.btRefresh.Click += new System.EventHandler(this.RefreshClick);
      // 
      // btUpdate
      // 
      this.btUpdate.Location = new System.Drawing.Point(13, 558);
      this.btUpdate.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.btUpdate.Name = "btUpdate";
      this.btUpdate.Size = new System.Drawing.Size(199, 42);
      this.btUpdate.TabIndex = 17;
      this.btUpdate.Text = "Update";
      this.btUpdate.UseVisualStyleBackColor = false;
      this.btUpdate.Click += new System.EventHandler(this.UpdateClick);
      // 
      // gbOptions
      // 
      this.gbOptions.Controls.Add(this.cbAutoSleepMode);
      this.gbOptions.Controls.Add(this.cbMotionAlarm);
      this.gbOptions.Controls.Add(this.cbPersistentAlarm);
      this.gbOptions.Controls.Add(this.cbUnitsHiding);
      this.gbOptions.Controls.Add(this.cbComplianceMode);
      this.gbOptions.Controls.Add(this.cbOperatingBeep);
      this.gbOptions.Controls.Add(this.cbAlwaysOnMode);
      this.gbOptions.Controls.Add(this.cbFlowTest);
      this.gbOptions.Controls.Add(this.cbLed);
      this.gbOptions.Controls.Add(this.cbFreshAir);
      this.gbOptions.Location = new System.Drawing.Point(13, 109);
      this.gbOptions.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.gbOptions.Name = "gbOptions";
      this.gbOptions.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.gbOptions.Size = new System.Drawing.Size(256, 341);
      this.gbOptions.TabIndex = 16;
      this.gbOptions.TabStop = false;
      this.gbOptions.Text = "Options";
      // 
      // cbAutoSleepMode
      // 
      this.cbAutoSleepMode.AutoSize = true;
      this.cbAutoSleepMode.Location = new System.Drawing.Point(19, 149);
      this.cbAutoSleepMode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.cbAutoSleepMode.Name = "cbAutoSleepMode";
      this.cbAutoSleepMode.Size = new System.Drawing.Size(171, 21);
      this.cbAutoSleepMode.TabIndex = 15;
      this.cbAutoSleepMode.Text = "##Auto-Sleep Mode##";
      this.cbAutoSleepMode.UseVisualStyleBackColor = true;
      this.cbAutoSleepMode.Click += new System.EventHandler(this.cbAutoSleepMode_Click);
      // 
      // cbMotionAlarm
      // 
      this.cbMotionAlarm.AutoSize = true;
      this.cbMotionAlarm.Location = new System.Drawing.Point(19, 306);
      this.cbMotionAlarm.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.cbMotionAlarm.Name = "cbMotionAlarm";
      this.cbMotionAlarm.Size = new System.Drawing.Size(133, 21);
      this.cbMotionAlarm.TabIndex = 14;
      this.cbMotionAlarm.Text = "##MotionAlert##";
      this.cbMotionAlarm.UseVisualStyleBackColor = true;
      this.cbMotionAlarm.Click += new System.EventHandler(this.cbMotionAlarm_Click);
      // 
      // cbPersistentAlarm
      // 
      this.cbPersistentAlarm.AutoSize = true;
      this.cbPersistentAlarm.Location = new System.Drawing.Point(19, 275);
      this.cbPersistentAlarm.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.cbPersistentAlarm.Name = "cbPersistentAlarm";
      this.cbPersistentAlarm.Size = new System.Drawing.Size(165, 21);
      this.cbPersistentAlarm.TabIndex = 13;
      this.cbPersistentAlarm.Text = "##Persistent Alarm##";
      this.cbPersistentAlarm.UseVisualStyleBackColor = true;
      // 
      // cbUnitsHiding
      // 
      this.cbUnitsHiding.AutoSize = true;
      this.cbUnitsHiding.Location = new System.Drawing.Point(19, 243);
      this.cbUnitsHiding.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.cbUnitsHiding.Name = "cbUnitsHiding";
      this.cbUnitsHiding.Size = new System.Drawing.Size(138, 21);
      this.cbUnitsHiding.TabIndex = 12;
      this.cbUnitsHiding.Text = "##Units Hiding##";
      this.cbUnitsHiding.UseVisualStyleBackColor = true;
      // 
      // cbComplianceMode
      // 
      this.cbComplianceMode.AutoSize = true;
      this.cbComplianceMode.Location = new System.Drawing.Point(19, 212);
      this.cbComplianceMode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.cbComplianceMode.Name = "cbComplianceMode";
      this.cbComplianceMode.Size = new System.Drawing.Size(166, 21);
      this.cbComplianceMode.TabIndex = 11;
      this.cbComplianceMode.Text = "##Go/No-Go Mode##";
      this.cbComplianceMode.UseVisualStyleBackColor = true;
      // 
      // cbOperatingBeep
      // 
      this.cbOperatingBeep.AutoSize = true;
      this.cbOperatingBeep.Location = new System.Drawing.Point(19, 180);
      this.cbOperatingBeep.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.cbOperatingBeep.Name = "cbOperatingBeep";
      this.cbOperatingBeep.Size = new System.Drawing.Size(162, 21);
      this.cbOperatingBeep.TabIndex = 9;
      this.cbOperatingBeep.Text = "##Operating Beep##";
      this.cbOperatingBeep.UseVisualStyleBackColor = true;
      // 
      // cbAlwaysOnMode
      // 
      this.cbAlwaysOnMode.AutoSize = true;
      this.cbAlwaysOnMode.Location = new System.Drawing.Point(19, 118);
      this.cbAlwaysOnMode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.cbAlwaysOnMode.Name = "cbAlwaysOnMode";
      this.cbAlwaysOnMode.Size = new System.Drawing.Size(168, 21);
      this.cbAlwaysOnMode.TabIndex = 8;
      this.cbAlwaysOnMode.Text = "##Always-On Mode##";
      this.cbAlwaysOnMode.UseVisualStyleBackColor = true;
      // 
      // cbFlowTest
      // 
      this.cbFlowTest.AutoSize = true;
      this.cbFlowTest.Location = new System.Drawing.Point(19, 86);
      this.cbFlowTest.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.cbFlowTest.Name = "cbFlowTest";
      this.cbFlowTest.Size = new System.Drawing.Size(178, 21);
      this.cbFlowTest.TabIndex = 7;
      this.cbFlowTest.Text = "##Flow Test Enabled##";
      this.cbFlowTest.UseVisualStyleBackColor = true;
      // 
      // cbLed
      // 
      this.cbLed.AutoSize = true;
      this.cbLed.Location = new System.Drawing.Point(19, 55);
      this.cbLed.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.cbLed.Name = "cbLed";
      this.cbLed.Size = new System.Drawing.Size(90, 21);
      this.cbLed.TabIndex = 3;
      this.cbLed.Text = "Safe LED";
      this.cbLed.UseVisualStyleBackColor = true;
      // 
      // cbFreshAir
      // 
      this.cbFreshAir.AutoSize = true;
      this.cbFreshAir.Location = new System.Drawing.Point(19, 24);
      this.cbFreshAir.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.cbFreshAir.Name = "cbFreshAir";
      this.cbFreshAir.Size = new System.Drawing.Size(128, 21);
      this.cbFreshAir.TabIndex = 1;
      this.cbFreshAir.Text = "Fresh Air Setup";
      this.cbFreshAir.UseVisualStyleBackColor = true;
      // 
      // nudCalDays
      // 
      this.nudCalDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.nudCalDays.Location = new System.Drawing.Point(8, 52);
      this.nudCalDays.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.nudCalDays.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
      this.nudCalDays.Name = "nudCalDays";
      this.nudCalDays.Size = new System.Drawing.Size(68, 29);
      this.nudCalDays.TabIndex = 0;
      this.nudCalDays.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
      // 
      // gbLabel
      // 
      this.gbLabel.Controls.Add(this.lbCompany);
      this.gbLabel.Controls.Add(this.txCompany);
      this.gbLabel.Controls.Add(this.txDepartment);
      this.gbLabel.Controls.Add(this.lbDepartment);
      this.gbLabel.Controls.Add(this.txName);
      this.gbLabel.Controls.Add(this.lbName);
      this.gbLabel.Location = new System.Drawing.Point(277, 109);
      this.gbLabel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.gbLabel.Name = "gbLabel";
      this.gbLabel.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.gbLabel.Size = new System.Drawing.Size(257, 222);
      this.gbLabel.TabIndex = 13;
      this.gbLabel.TabStop = false;
      this.gbLabel.Text = "Label";
      // 
      // lbCompany
      // 
      this.lbCompany.AutoSize = true;
      this.lbCompany.Location = new System.Drawing.Point(21, 165);
      this.lbCompany.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lbCompany.Name = "lbCompany";
      this.lbCompany.Size = new System.Drawing.Size(67, 17);
      this.lbCompany.TabIndex = 5;
      this.lbCompany.Text = "Company";
      // 
      // txCompany
      // 
      this.txCompany.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
      this.txCompany.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.txCompany.Location = new System.Drawing.Point(8, 188);
      this.txCompany.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txCompany.Name = "txCompany";
      this.txCompany.Size = new System.Drawing.Size(240, 23);
      this.txCompany.TabIndex = 4;
      // 
      // txDepartment
      // 
      this.txDepartment.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
      this.txDepartment.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.txDepartment.Location = new System.Drawing.Point(8, 124);
      this.txDepartment.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txDepartment.Name = "txDepartment";
      this.txDepartment.Size = new System.Drawing.Size(240, 23);
      this.txDepartment.TabIndex = 3;
      // 
      // lbDepartment
      // 
      this.lbDepartment.AutoSize = true;
      this.lbDepartment.Location = new System.Drawing.Point(21, 97);
      this.lbDepartment.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lbDepartment.Name = "lbDepartment";
      this.lbDepartment.Size = new System.Drawing.Size(82, 17);
      this.lbDepartment.TabIndex = 2;
      this.lbDepartment.Text = "Department";
      // 
      // txName
      // 
      this.txName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
      this.txName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.txName.Location = new System.Drawing.Point(8, 59);
      this.txName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txName.Name = "txName";
      this.txName.Size = new System.Drawing.Size(240, 23);
      this.txName.TabIndex = 1;
      // 
      // lbName
      // 
      this.lbName.AutoSize = true;
      this.lbName.Location = new System.Drawing.Point(21, 38);
      this.lbName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lbName.Name = "lbName";
      this.lbName.Size = new System.Drawing.Size(45, 17);
      this.lbName.TabIndex = 0;
      this.lbName.Text = "Name";
      // 
      // gbPeriodic
      // 
      this.gbPeriodic.Controls.Add(this.comPeriodic);
      this.gbPeriodic.Controls.Add(this.cbAverage);
      this.gbPeriodic.Controls.Add(this.cbPeak);
      this.gbPeriodic.Location = new System.Drawing.Point(277, 435);
      this.gbPeriodic.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.gbPeriodic.Name = "gbPeriodic";
      this.gbPeriodic.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.gbPeriodic.Size = new System.Drawing.Size(257, 115);
      this.gbPeriodic.TabIndex = 14;
      this.gbPeriodic.TabStop = false;
      this.gbPeriodic.Text = "Periodic Log";
      // 
      // comPeriodic
      // 
      this.comPeriodic.FormattingEnabled = true;
      this.comPeriodic.Location = new System.Drawing.Point(9, 24);
      this.comPeriodic.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.comPeriodic.Name = "comPeriodic";
      this.comPeriodic.Size = new System.Drawing.Size(237, 25);
      this.comPeriodic.TabIndex = 2;
      this.comPeriodic.SelectedIndexChanged += new System.EventHandler(this.ComPeriodicSelectedIndexChanged);
      // 
      // cbAverage
      // 
      this.cbAverage.AutoSize = true;
      this.cbAverage.Location = new System.Drawing.Point(8, 56);
      this.cbAverage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.cbAverage.Name = "cbAverage";
      this.cbAverage.Size = new System.Drawing.Size(83, 21);
      this.cbAverage.TabIndex = 1;
      this.cbAverage.Text = "Average";
      this.cbAverage.UseVisualStyleBackColor = true;
      this.cbAverage.CheckedChanged += new System.EventHandler(this.AverageCheckChanged);
      // 
      // cbPeak
      // 
      this.cbPeak.AutoSize = true;
      this.cbPeak.Location = new System.Drawing.Point(8, 81);
      this.cbPeak.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.cbPeak.Name = "cbPeak";
      this.cbPeak.Size = new System.Drawing.Size(62, 21);
      this.cbPeak.TabIndex = 0;
      this.cbPeak.Text = "Peak";
      this.cbPeak.UseVisualStyleBackColor = true;
      // 
      // cbCalDue
      // 
      this.cbCalDue.AutoSize = true;
      this.cbCalDue.Location = new System.Drawing.Point(8, 24);
      this.cbCalDue.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.cbCalDue.Name = "cbCalDue";
      this.cbCalDue.Size = new System.Drawing.Size(127, 21);
      this.cbCalDue.TabIndex = 1;
      this.cbCalDue.Text = "Calibration Due";
      this.cbCalDue.UseVisualStyleBackColor = true;
      // 
      // gbCalibration
      // 
      this.gbCalibration.Controls.Add(this.cbCalDue);
      this.gbCalibration.Controls.Add(this.nudCalDays);
      this.gbCalibration.Location = new System.Drawing.Point(12, 458);
      this.gbCalibration.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.gbCalibration.Name = "gbCalibration";
      this.gbCalibration.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.gbCalibration.Size = new System.Drawing.Size(257, 93);
      this.gbCalibration.TabIndex = 15;
      this.gbCalibration.TabStop = false;
      this.gbCalibration.Text = "Calibration";

      // gbStartupPages
      // 
      this.gbStartupPages.Controls.Add(this.cbUiStealthGasType);
      this.gbStartupPages.Controls.Add(this.cbUiLastCal);
      this.gbStartupPages.Controls.Add(this.cbUiCalGasVal);
      this.gbStartupPages.Controls.Add(this.cbUiStelAlarm);
      this.gbStartupPages.Controls.Add(this.cbUiTwaAlarm);
      this.gbStartupPages.Controls.Add(this.cbUiLowAlarm);
      this.gbStartupPages.Controls.Add(this.cbUiHighAlarm);
      this.gbStartupPages.Location = new System.Drawing.Point(541, 109);
      this.gbStartupPages.Name = "gbStartupPages";
      this.gbStartupPages.Size = new System.Drawing.Size(244, 222);
      this.gbStartupPages.TabIndex = 23;
      this.gbStartupPages.TabStop = false;
      this.gbStartupPages.Text = "Startup Pages";
      // 
      // cbUiStealthGasType
      // 
      this.cbUiStealthGasType.AutoSize = true;
      this.cbUiStealthGasType.Location = new System.Drawing.Point(8, 184);
      this.cbUiStealthGasType.Name = "cbUiStealthGasType";
      this.cbUiStealthGasType.Size = new System.Drawing.Size(92, 21);
      this.cbUiStealthGasType.TabIndex = 19;
      this.cbUiStealthGasType.Text = "Gas Type";
      this.cbUiStealthGasType.UseVisualStyleBackColor = true;
      // 
      // cbUiLastCal
      // 
      this.cbUiLastCal.AutoSize = true;
      this.cbUiLastCal.Location = new System.Drawing.Point(8, 157);
      this.cbUiLastCal.Name = "cbUiLastCal";
      this.cbUiLastCal.Size = new System.Drawing.Size(162, 21);
      this.cbUiLastCal.TabIndex = 5;
      this.cbUiLastCal.Text = "Last Calibration Date";
      this.cbUiLastCal.UseVisualStyleBackColor = true;
      // 
      // cbUiCalGasVal
      // 
      this.cbUiCalGasVal.AutoSize = true;
      this.cbUiCalGasVal.Location = new System.Drawing.Point(8, 129);
      this.cbUiCalGasVal.Name = "cbUiCalGasVal";
      this.cbUiCalGasVal.Size = new System.Drawing.Size(167, 21);
      this.cbUiCalGasVal.TabIndex = 3;
      this.cbUiCalGasVal.Text = "Calibration Gas Value";
      this.cbUiCalGasVal.UseVisualStyleBackColor = true;
      // 
      // cbUiStelAlarm
      // 
      this.cbUiStelAlarm.AutoSize = true;
      this.cbUiStelAlarm.Location = new System.Drawing.Point(8, 103);
      this.cbUiStelAlarm.Name = "cbUiStelAlarm";
      this.cbUiStelAlarm.Size = new System.Drawing.Size(105, 21);
      this.cbUiStelAlarm.TabIndex = 2;
      this.cbUiStelAlarm.Text = "STEL Alarm";
      this.cbUiStelAlarm.UseVisualStyleBackColor = true;
      // 
      // cbUiTwaAlarm
      // 
      this.cbUiTwaAlarm.AutoSize = true;
      this.cbUiTwaAlarm.Location = new System.Drawing.Point(8, 76);
      this.cbUiTwaAlarm.Name = "cbUiTwaAlarm";
      this.cbUiTwaAlarm.Size = new System.Drawing.Size(101, 21);
      this.cbUiTwaAlarm.TabIndex = 1;
      this.cbUiTwaAlarm.Text = "TWA Alarm";
      this.cbUiTwaAlarm.UseVisualStyleBackColor = true;
      // 
      // cbUiLowAlarm
      // 
      this.cbUiLowAlarm.AutoSize = true;
      this.cbUiLowAlarm.Location = new System.Drawing.Point(8, 48);
      this.cbUiLowAlarm.Name = "cbUiLowAlarm";
      this.cbUiLowAlarm.Size = new System.Drawing.Size(95, 21);
      this.cbUiLowAlarm.TabIndex = 0;
      this.cbUiLowAlarm.Text = "Low Alarm";
      this.cbUiLowAlarm.UseVisualStyleBackColor = true;
      // 
      // cbUiHighAlarm
      // 
      this.cbUiHighAlarm.AutoSize = true;
      this.cbUiHighAlarm.Location = new System.Drawing.Point(8, 22);
      this.cbUiHighAlarm.Name = "cbUiHighAlarm";
      this.cbUiHighAlarm.Size = new System.Drawing.Size(99, 21);
      this.cbUiHighAlarm.TabIndex = 14;
      this.cbUiHighAlarm.Text = "High Alarm";
      this.cbUiHighAlarm.UseVisualStyleBackColor = true;
      // 
      // cbUiStealthModeWarning
      // 
      this.cbUiStealthModeWarning.AutoSize = true;
      this.cbUiStealthModeWarning.Location = new System.Drawing.Point(6, 215);
      this.cbUiStealthModeWarning.Name = "cbUiStealthModeWarning";
      this.cbUiStealthModeWarning.Size = new System.Drawing.Size(170, 21);
      this.cbUiStealthModeWarning.TabIndex = 6;
      this.cbUiStealthModeWarning.Text = "Stealth Mode Warning";
      this.cbUiStealthModeWarning.UseVisualStyleBackColor = true;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.cbUiStel);
      this.groupBox1.Controls.Add(this.cbUiTwa);
      this.groupBox1.Controls.Add(this.cbUiMax);
      this.groupBox1.Location = new System.Drawing.Point(541, 435);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(244, 115);
      this.groupBox1.TabIndex = 24;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Statistics Pages";
      // 
      // cbUiStel
      // 
      this.cbUiStel.AutoSize = true;
      this.cbUiStel.Location = new System.Drawing.Point(8, 81);
      this.cbUiStel.Name = "cbUiStel";
      this.cbUiStel.Size = new System.Drawing.Size(65, 21);
      this.cbUiStel.TabIndex = 17;
      this.cbUiStel.Text = "STEL";
      this.cbUiStel.UseVisualStyleBackColor = true;
      // 
      // cbUiTwa
      // 
      this.cbUiTwa.AutoSize = true;
      this.cbUiTwa.Location = new System.Drawing.Point(8, 54);
      this.cbUiTwa.Name = "cbUiTwa";
      this.cbUiTwa.Size = new System.Drawing.Size(61, 21);
      this.cbUiTwa.TabIndex = 16;
      this.cbUiTwa.Text = "TWA";
      this.cbUiTwa.UseVisualStyleBackColor = true;
      // 
      // cbUiMax
      // 
      this.cbUiMax.AutoSize = true;
      this.cbUiMax.Location = new System.Drawing.Point(8, 27);
      this.cbUiMax.Name = "cbUiMax";
      this.cbUiMax.Size = new System.Drawing.Size(55, 21);
      this.cbUiMax.TabIndex = 15;
      this.cbUiMax.Text = "Max";
      this.cbUiMax.UseVisualStyleBackColor = true;
      // 
      // A2XConfigV2
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
      this.ClientSize = new System.Drawing.Size(799, 611);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.gbStartupPages);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.gbBacklight);
      this.Controls.Add(this.btClose);
      this.Controls.Add(this.btRefresh);
      this.Controls.Add(this.btUpdate);
      this.Controls.Add(this.gbOptions);
      this.Controls.Add(this.gbLabel);
      this.Controls.Add(this.gbPeriodic);
      this.Controls.Add(this.gbCalibration);
      this.Name = "A2XConfigV2";
      this.Load += new System.EventHandler(this.ElronexDetectorConfigLoad);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.configBanner)).EndInit();
      this.gbBacklight.ResumeLayout(false);
      this.gbOptions.ResumeLayout(false);
      this.gbOptions.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudCalDays)).EndInit();
      this.gbLabel.ResumeLayout(false);
      this.gbLabel.PerformLayout();
      this.gbPeriodic.ResumeLayout(false);
      this.gbPeriodic.PerformLayout();
      this.gbCalibration.ResumeLayout(false);
      this.gbCalibration.PerformLayout();
      this.gbStartupPages.ResumeLayout(false);
      this.gbStartupPages.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    private readonly object syncLock = new object();
    private System.Windows.Forms.Label detectorLabel;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.PictureBox configBanner;
    private BacklightComboBox comBacklight;
    private System.Windows.Forms.GroupBox gbBacklight;
    private Nevron.UI.WinForm.Controls.NButton btClose;
    private Nevron.UI.WinForm.Controls.NButton btRefresh;
    private Nevron.UI.WinForm.Controls.NButton btUpdate;
    private System.Windows.Forms.GroupBox gbOptions;
    private System.Windows.Forms.CheckBox cbLed;
    private System.Windows.Forms.CheckBox cbFreshAir;
    private System.Windows.Forms.NumericUpDown nudCalDays;
    private System.Windows.Forms.GroupBox gbLabel;
    private System.Windows.Forms.Label lbCompany;
    private System.Windows.Forms.TextBox txCompany;
    private System.Windows.Forms.TextBox txDepartment;
    private System.Windows.Forms.Label lbDepartment;
    private System.Windows.Forms.TextBox txName;
    private System.Windows.Forms.Label lbName;
    private System.Windows.Forms.GroupBox gbPeriodic;
    private PeriodicIntervalComboBox comPeriodic;
    private System.Windows.Forms.CheckBox cbAverage;
    private System.Windows.Forms.CheckBox cbPeak;
    private System.Windows.Forms.CheckBox cbCalDue;
    private System.Windows.Forms.GroupBox gbCalibration;
    private System.Windows.Forms.CheckBox cbAlwaysOnMode;
    private System.Windows.Forms.CheckBox cbFlowTest;
    private System.Windows.Forms.GroupBox gbStartupPages;
    private System.Windows.Forms.CheckBox cbUiLastCal;
    private System.Windows.Forms.CheckBox cbUiCalGasVal;
    private System.Windows.Forms.CheckBox cbUiStelAlarm;
    private System.Windows.Forms.CheckBox cbUiTwaAlarm;
    private System.Windows.Forms.CheckBox cbUiLowAlarm;
    private System.Windows.Forms.CheckBox cbUiHighAlarm;
    private System.Windows.Forms.CheckBox cbUiStealthModeWarning;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox cbUiStealthGasType;
    private System.Windows.Forms.CheckBox cbUiStel;
    private System.Windows.Forms.CheckBox cbUiTwa;
    private System.Windows.Forms.CheckBox cbUiMax;
    private System.Windows.Forms.CheckBox cbOperatingBeep;
    private System.Windows.Forms.CheckBox cbPersistentAlarm;
    private System.Windows.Forms.CheckBox cbUnitsHiding;
    private System.Windows.Forms.CheckBox cbComplianceMode;
    private System.Windows.Forms.CheckBox cbMotionAlarm;
    private System.Windows.Forms.CheckBox cbAutoSleepMode;
  }
}
