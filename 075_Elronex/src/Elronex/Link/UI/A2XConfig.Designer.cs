namespace Elronex.Link.UI
{
    partial class A2XConfig
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.detectorLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.configBanner = new System.Windows.Forms.PictureBox();
            this.comBacklight = new global::Elronex.Link.Controls.BacklightComboBox();
            this.gbBacklight = new System.Windows.Forms.GroupBox();
            this.btClose = new Nevron.UI.WinForm.Controls.NButton();
            this.btRefresh = new Nevron.UI.WinForm.Controls.NButton();
            this.btUpdate = new Nevron.UI.WinForm.Controls.NButton();
            this.gbOptions = new System.Windows.Forms.GroupBox();
            this.cbAutoOff = new System.Windows.Forms.CheckBox();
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
            this.detectorLabel.Location = new System.Drawing.Point(75, 19);
            this.detectorLabel.Name = "detectorLabel";
            this.detectorLabel.Size = new System.Drawing.Size(0, 33);
            this.detectorLabel.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.configBanner);
            this.panel1.Controls.Add(this.detectorLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(804, 77);
            this.panel1.TabIndex = 22;
            // 
            // configBanner
            // 
            this.configBanner.Image = global::Elronex.Link.Properties.Resources._2_D_Green_Tab;
            this.configBanner.InitialImage = global::Elronex.Link.Properties.Resources._2_D_Green_Tab;
            this.configBanner.Location = new System.Drawing.Point(3, 3);
            this.configBanner.Name = "configBanner";
            this.configBanner.Size = new System.Drawing.Size(66, 71);
            this.configBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.configBanner.TabIndex = 1;
            this.configBanner.TabStop = false;
            // 
            // comBacklight
            // 
            this.comBacklight.FormattingEnabled = true;
            this.comBacklight.Location = new System.Drawing.Point(9, 23);
            this.comBacklight.Name = "comBacklight";
            this.comBacklight.Size = new System.Drawing.Size(177, 21);
            this.comBacklight.TabIndex = 0;
            // 
            // gbBacklight
            // 
            this.gbBacklight.Controls.Add(this.comBacklight);
            this.gbBacklight.Location = new System.Drawing.Point(10, 301);
            this.gbBacklight.Name = "gbBacklight";
            this.gbBacklight.Size = new System.Drawing.Size(193, 65);
            this.gbBacklight.TabIndex = 21;
            this.gbBacklight.TabStop = false;
            this.gbBacklight.Text = "Backlight";
            // 
            // btClose
            // 
            this.btClose.Location = new System.Drawing.Point(440, 371);
            this.btClose.Name = "btClose";
            this.btClose.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.btClose.Size = new System.Drawing.Size(149, 32);
            this.btClose.TabIndex = 19;
            this.btClose.Tag = "NoClose";
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = false;
            this.btClose.Click += new System.EventHandler(this.CloseClick);
            // 
            // btRefresh
            // 
            this.btRefresh.Location = new System.Drawing.Point(165, 371);
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.btRefresh.Size = new System.Drawing.Size(149, 32);
            this.btRefresh.TabIndex = 18;
            this.btRefresh.Text = "Refresh";
            this.btRefresh.UseVisualStyleBackColor = false;
            this.btRefresh.Click += new System.EventHandler(this.RefreshClick);
            // 
            // btUpdate
            // 
            this.btUpdate.Location = new System.Drawing.Point(10, 371);
            this.btUpdate.Name = "btUpdate";
            this.btUpdate.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.btUpdate.Size = new System.Drawing.Size(149, 32);
            this.btUpdate.TabIndex = 17;
            this.btUpdate.Text = "Update";
            this.btUpdate.UseVisualStyleBackColor = false;
            this.btUpdate.Click += new System.EventHandler(this.UpdateClick);
            // 
            // gbOptions
            // 
            this.gbOptions.Controls.Add(this.cbAutoOff);
            this.gbOptions.Controls.Add(this.cbFlowTest);
            this.gbOptions.Controls.Add(this.cbLed);
            this.gbOptions.Controls.Add(this.cbFreshAir);
            this.gbOptions.Location = new System.Drawing.Point(10, 83);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.Size = new System.Drawing.Size(193, 117);
            this.gbOptions.TabIndex = 16;
            this.gbOptions.TabStop = false;
            this.gbOptions.Text = "Options";
            // 
            // cbAutoOff
            // 
            this.cbAutoOff.AutoSize = true;
            this.cbAutoOff.Location = new System.Drawing.Point(14, 85);
            this.cbAutoOff.Name = "cbAutoOff";
            this.cbAutoOff.Size = new System.Drawing.Size(136, 17);
            this.cbAutoOff.TabIndex = 8;
            this.cbAutoOff.Text = "##Auto Sleep Mode##";
            this.cbAutoOff.UseVisualStyleBackColor = true;
            // 
            // cbFlowTest
            // 
            this.cbFlowTest.AutoSize = true;
            this.cbFlowTest.Location = new System.Drawing.Point(14, 63);
            this.cbFlowTest.Name = "cbFlowTest";
            this.cbFlowTest.Size = new System.Drawing.Size(142, 17);
            this.cbFlowTest.TabIndex = 7;
            this.cbFlowTest.Text = "##Flow Test Enabled##";
            this.cbFlowTest.UseVisualStyleBackColor = true;
            // 
            // cbLed
            // 
            this.cbLed.AutoSize = true;
            this.cbLed.Location = new System.Drawing.Point(14, 41);
            this.cbLed.Name = "cbLed";
            this.cbLed.Size = new System.Drawing.Size(72, 17);
            this.cbLed.TabIndex = 3;
            this.cbLed.Text = "Safe LED";
            this.cbLed.UseVisualStyleBackColor = true;
            // 
            // cbFreshAir
            // 
            this.cbFreshAir.AutoSize = true;
            this.cbFreshAir.Location = new System.Drawing.Point(14, 18);
            this.cbFreshAir.Name = "cbFreshAir";
            this.cbFreshAir.Size = new System.Drawing.Size(98, 17);
            this.cbFreshAir.TabIndex = 1;
            this.cbFreshAir.Text = "Fresh Air Setup";
            this.cbFreshAir.UseVisualStyleBackColor = true;
            // 
            // nudCalDays
            // 
            this.nudCalDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nudCalDays.Location = new System.Drawing.Point(6, 50);
            this.nudCalDays.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.nudCalDays.Name = "nudCalDays";
            this.nudCalDays.Size = new System.Drawing.Size(51, 24);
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
            this.gbLabel.Location = new System.Drawing.Point(208, 83);
            this.gbLabel.Name = "gbLabel";
            this.gbLabel.Size = new System.Drawing.Size(193, 170);
            this.gbLabel.TabIndex = 13;
            this.gbLabel.TabStop = false;
            this.gbLabel.Text = "Label";
            // 
            // lbCompany
            // 
            this.lbCompany.AutoSize = true;
            this.lbCompany.Location = new System.Drawing.Point(16, 126);
            this.lbCompany.Name = "lbCompany";
            this.lbCompany.Size = new System.Drawing.Size(51, 13);
            this.lbCompany.TabIndex = 5;
            this.lbCompany.Text = "Company";
            // 
            // txCompany
            // 
            this.txCompany.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.txCompany.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.txCompany.Location = new System.Drawing.Point(6, 144);
            this.txCompany.Name = "txCompany";
            this.txCompany.Size = new System.Drawing.Size(181, 20);
            this.txCompany.TabIndex = 4;
            // 
            // txDepartment
            // 
            this.txDepartment.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.txDepartment.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.txDepartment.Location = new System.Drawing.Point(6, 95);
            this.txDepartment.Name = "txDepartment";
            this.txDepartment.Size = new System.Drawing.Size(181, 20);
            this.txDepartment.TabIndex = 3;
            // 
            // lbDepartment
            // 
            this.lbDepartment.AutoSize = true;
            this.lbDepartment.Location = new System.Drawing.Point(16, 74);
            this.lbDepartment.Name = "lbDepartment";
            this.lbDepartment.Size = new System.Drawing.Size(62, 13);
            this.lbDepartment.TabIndex = 2;
            this.lbDepartment.Text = "Department";
            // 
            // txName
            // 
            this.txName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.txName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.txName.Location = new System.Drawing.Point(6, 45);
            this.txName.Name = "txName";
            this.txName.Size = new System.Drawing.Size(181, 20);
            this.txName.TabIndex = 1;
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Location = new System.Drawing.Point(16, 29);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(35, 13);
            this.lbName.TabIndex = 0;
            this.lbName.Text = "Name";
            // 
            // gbPeriodic
            // 
            this.gbPeriodic.Controls.Add(this.comPeriodic);
            this.gbPeriodic.Controls.Add(this.cbAverage);
            this.gbPeriodic.Controls.Add(this.cbPeak);
            this.gbPeriodic.Location = new System.Drawing.Point(208, 259);
            this.gbPeriodic.Name = "gbPeriodic";
            this.gbPeriodic.Size = new System.Drawing.Size(193, 106);
            this.gbPeriodic.TabIndex = 14;
            this.gbPeriodic.TabStop = false;
            this.gbPeriodic.Text = "Periodic Log";
            // 
            // comPeriodic
            // 
            this.comPeriodic.FormattingEnabled = true;
            this.comPeriodic.Location = new System.Drawing.Point(7, 20);
            this.comPeriodic.Name = "comPeriodic";
            this.comPeriodic.Size = new System.Drawing.Size(179, 21);
            this.comPeriodic.TabIndex = 2;
            this.comPeriodic.SelectedIndexChanged += new System.EventHandler(this.ComPeriodicSelectedIndexChanged);
            // 
            // cbAverage
            // 
            this.cbAverage.AutoSize = true;
            this.cbAverage.Location = new System.Drawing.Point(6, 50);
            this.cbAverage.Name = "cbAverage";
            this.cbAverage.Size = new System.Drawing.Size(66, 17);
            this.cbAverage.TabIndex = 1;
            this.cbAverage.Text = "Average";
            this.cbAverage.UseVisualStyleBackColor = true;
            this.cbAverage.CheckedChanged += new System.EventHandler(this.AverageCheckChanged);
            // 
            // cbPeak
            // 
            this.cbPeak.AutoSize = true;
            this.cbPeak.Location = new System.Drawing.Point(6, 73);
            this.cbPeak.Name = "cbPeak";
            this.cbPeak.Size = new System.Drawing.Size(51, 17);
            this.cbPeak.TabIndex = 0;
            this.cbPeak.Text = "Peak";
            this.cbPeak.UseVisualStyleBackColor = true;
            // 
            // cbCalDue
            // 
            this.cbCalDue.AutoSize = true;
            this.cbCalDue.Location = new System.Drawing.Point(6, 28);
            this.cbCalDue.Name = "cbCalDue";
            this.cbCalDue.Size = new System.Drawing.Size(98, 17);
            this.cbCalDue.TabIndex = 1;
            this.cbCalDue.Text = "Calibration Due";
            this.cbCalDue.UseVisualStyleBackColor = true;
            // 
            // gbCalibration
            // 
            this.gbCalibration.Controls.Add(this.cbCalDue);
            this.gbCalibration.Controls.Add(this.nudCalDays);
            this.gbCalibration.Location = new System.Drawing.Point(10, 210);
            this.gbCalibration.Name = "gbCalibration";
            this.gbCalibration.Size = new System.Drawing.Size(193, 83);
            this.gbCalibration.TabIndex = 15;
            this.gbCalibration.TabStop = false;
            this.gbCalibration.Text = "Calibration";
            // 
            // gbStartupPages
            // 
            this.gbStartupPages.Controls.Add(this.cbUiStealthGasType);
            this.gbStartupPages.Controls.Add(this.cbUiLastCal);
            this.gbStartupPages.Controls.Add(this.cbUiCalGasVal);
            this.gbStartupPages.Controls.Add(this.cbUiStelAlarm);
            this.gbStartupPages.Controls.Add(this.cbUiTwaAlarm);
            this.gbStartupPages.Controls.Add(this.cbUiLowAlarm);
            this.gbStartupPages.Controls.Add(this.cbUiHighAlarm);
            this.gbStartupPages.Location = new System.Drawing.Point(406, 85);
            this.gbStartupPages.Margin = new System.Windows.Forms.Padding(2);
            this.gbStartupPages.Name = "gbStartupPages";
            this.gbStartupPages.Padding = new System.Windows.Forms.Padding(2);
            this.gbStartupPages.Size = new System.Drawing.Size(183, 168);
            this.gbStartupPages.TabIndex = 23;
            this.gbStartupPages.TabStop = false;
            this.gbStartupPages.Text = "Startup Pages";
            // 
            // cbUiStealthGasType
            // 
            this.cbUiStealthGasType.AutoSize = true;
            this.cbUiStealthGasType.Location = new System.Drawing.Point(6, 141);
            this.cbUiStealthGasType.Margin = new System.Windows.Forms.Padding(2);
            this.cbUiStealthGasType.Name = "cbUiStealthGasType";
            this.cbUiStealthGasType.Size = new System.Drawing.Size(72, 17);
            this.cbUiStealthGasType.TabIndex = 19;
            this.cbUiStealthGasType.Text = "Gas Type";
            this.cbUiStealthGasType.UseVisualStyleBackColor = true;
            // 
            // cbUiLastCal
            // 
            this.cbUiLastCal.AutoSize = true;
            this.cbUiLastCal.Location = new System.Drawing.Point(6, 120);
            this.cbUiLastCal.Margin = new System.Windows.Forms.Padding(2);
            this.cbUiLastCal.Name = "cbUiLastCal";
            this.cbUiLastCal.Size = new System.Drawing.Size(124, 17);
            this.cbUiLastCal.TabIndex = 5;
            this.cbUiLastCal.Text = "Last Calibration Date";
            this.cbUiLastCal.UseVisualStyleBackColor = true;
            // 
            // cbUiCalGasVal
            // 
            this.cbUiCalGasVal.AutoSize = true;
            this.cbUiCalGasVal.Location = new System.Drawing.Point(6, 99);
            this.cbUiCalGasVal.Margin = new System.Windows.Forms.Padding(2);
            this.cbUiCalGasVal.Name = "cbUiCalGasVal";
            this.cbUiCalGasVal.Size = new System.Drawing.Size(127, 17);
            this.cbUiCalGasVal.TabIndex = 3;
            this.cbUiCalGasVal.Text = "Calibration Gas Value";
            this.cbUiCalGasVal.UseVisualStyleBackColor = true;
            // 
            // cbUiStelAlarm
            // 
            this.cbUiStelAlarm.AutoSize = true;
            this.cbUiStelAlarm.Location = new System.Drawing.Point(6, 79);
            this.cbUiStelAlarm.Margin = new System.Windows.Forms.Padding(2);
            this.cbUiStelAlarm.Name = "cbUiStelAlarm";
            this.cbUiStelAlarm.Size = new System.Drawing.Size(82, 17);
            this.cbUiStelAlarm.TabIndex = 2;
            this.cbUiStelAlarm.Text = "STEL Alarm";
            this.cbUiStelAlarm.UseVisualStyleBackColor = true;
            // 
            // cbUiTwaAlarm
            // 
            this.cbUiTwaAlarm.AutoSize = true;
            this.cbUiTwaAlarm.Location = new System.Drawing.Point(6, 58);
            this.cbUiTwaAlarm.Margin = new System.Windows.Forms.Padding(2);
            this.cbUiTwaAlarm.Name = "cbUiTwaAlarm";
            this.cbUiTwaAlarm.Size = new System.Drawing.Size(80, 17);
            this.cbUiTwaAlarm.TabIndex = 1;
            this.cbUiTwaAlarm.Text = "TWA Alarm";
            this.cbUiTwaAlarm.UseVisualStyleBackColor = true;
            // 
            // cbUiLowAlarm
            // 
            this.cbUiLowAlarm.AutoSize = true;
            this.cbUiLowAlarm.Location = new System.Drawing.Point(6, 37);
            this.cbUiLowAlarm.Margin = new System.Windows.Forms.Padding(2);
            this.cbUiLowAlarm.Name = "cbUiLowAlarm";
            this.cbUiLowAlarm.Size = new System.Drawing.Size(75, 17);
            this.cbUiLowAlarm.TabIndex = 0;
            this.cbUiLowAlarm.Text = "Low Alarm";
            this.cbUiLowAlarm.UseVisualStyleBackColor = true;
            // 
            // cbUiHighAlarm
            // 
            this.cbUiHighAlarm.AutoSize = true;
            this.cbUiHighAlarm.Location = new System.Drawing.Point(6, 17);
            this.cbUiHighAlarm.Margin = new System.Windows.Forms.Padding(2);
            this.cbUiHighAlarm.Name = "cbUiHighAlarm";
            this.cbUiHighAlarm.Size = new System.Drawing.Size(77, 17);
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
            this.groupBox1.Location = new System.Drawing.Point(406, 259);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(183, 106);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Statistics Pages";
            // 
            // cbUiStel
            // 
            this.cbUiStel.AutoSize = true;
            this.cbUiStel.Location = new System.Drawing.Point(6, 62);
            this.cbUiStel.Margin = new System.Windows.Forms.Padding(2);
            this.cbUiStel.Name = "cbUiStel";
            this.cbUiStel.Size = new System.Drawing.Size(53, 17);
            this.cbUiStel.TabIndex = 17;
            this.cbUiStel.Text = "STEL";
            this.cbUiStel.UseVisualStyleBackColor = true;
            // 
            // cbUiTwa
            // 
            this.cbUiTwa.AutoSize = true;
            this.cbUiTwa.Location = new System.Drawing.Point(6, 41);
            this.cbUiTwa.Margin = new System.Windows.Forms.Padding(2);
            this.cbUiTwa.Name = "cbUiTwa";
            this.cbUiTwa.Size = new System.Drawing.Size(51, 17);
            this.cbUiTwa.TabIndex = 16;
            this.cbUiTwa.Text = "TWA";
            this.cbUiTwa.UseVisualStyleBackColor = true;
            // 
            // cbUiMax
            // 
            this.cbUiMax.AutoSize = true;
            this.cbUiMax.Location = new System.Drawing.Point(6, 21);
            this.cbUiMax.Margin = new System.Windows.Forms.Padding(2);
            this.cbUiMax.Name = "cbUiMax";
            this.cbUiMax.Size = new System.Drawing.Size(46, 17);
            this.cbUiMax.TabIndex = 15;
            this.cbUiMax.Text = "Max";
            this.cbUiMax.UseVisualStyleBackColor = true;
            // 
            // A2XConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(804, 549);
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
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "A2XConfig";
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

        private System.Windows.Forms.Label detectorLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox configBanner;
        private Link.Controls.BacklightComboBox comBacklight;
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
        private Link.Controls.PeriodicIntervalComboBox comPeriodic;
        private System.Windows.Forms.CheckBox cbAverage;
        private System.Windows.Forms.CheckBox cbPeak;
        private System.Windows.Forms.CheckBox cbCalDue;
        private System.Windows.Forms.GroupBox gbCalibration;
        private System.Windows.Forms.CheckBox cbAutoOff;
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
    }
}
