/*
 * Lays out a single-band report of twenty caption and value pairs bound to
 * AlphaScoutDeviceSettingsReportModel. InitializeComponent creates each caption as a language
 * label with a resource key, and each value as a label whose Text is bound to one model property.
 * It places them in the Detail band and sets the report's data source to a BindingSource typed by
 * the model. Dispose releases the components container that owns that BindingSource.
 */
using System.ComponentModel;
using DevExpress.XtraReports.UI;

namespace Elronex.AlphaControl.Reports
{
    /// <summary>
    /// Prints one alphaSCOUT's device settings (AlphaScoutDeviceSettingsReportModel), one label and value per
    /// setting. The settings page's print and export dialog lists it (ReportType.AlphaLink); the page fills it with
    /// its one record. The resources' Alarmrange, TemperatureWarningLevel and Other texts read as captions of groups of
    /// settings, not of fields, and are not printed.
    /// </summary>
    public class AlphaScoutDeviceSettingsReport : ElronexBaseReport, Domain.IAlphaControlReport
    {
        /// <summary>
        /// Both values are fixed and are what the report exposes through IAlphaControlReport.
        /// </summary>
        public Domain.Enums.ReportStyle Style => Domain.Enums.ReportStyle.Table;
        public Domain.Enums.ReportType ReportType => Domain.Enums.ReportType.AlphaLink;

        public AlphaScoutDeviceSettingsReport()
        {
            // Adjusts controls inherited from ElronexBaseReport, whose constructor has already run.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is assigned in InitializeComponent, and the null check covers the case
            // where it was never set.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base report's Dispose runs whether or not disposing is true.
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblSerialNumber = new Controls.XRLanguageLabel();
            this.xrSerialNumber = new XRLabel();
            this.lblFirmware = new Controls.XRLanguageLabel();
            this.xrFirmware = new XRLabel();
            this.lblRadioModuleFw = new Controls.XRLanguageLabel();
            this.xrRadioModuleFw = new XRLabel();
            this.lblSystemTime = new Controls.XRLanguageLabel();
            this.xrSystemTime = new XRLabel();
            this.lblSelfTestTime = new Controls.XRLanguageLabel();
            this.xrSelfTestTime = new XRLabel();
            this.lblSelfTestSuccess = new Controls.XRLanguageLabel();
            this.xrSelfTestSuccess = new XRLabel();
            this.lblUpperWarningLevel = new Controls.XRLanguageLabel();
            this.xrUpperWarningLevel = new XRLabel();
            this.lblMiddleWarningLevel = new Controls.XRLanguageLabel();
            this.xrMiddleWarningLevel = new XRLabel();
            this.lblLowWarningLevel = new Controls.XRLanguageLabel();
            this.xrLowWarningLevel = new XRLabel();
            this.lblTemperatureUnit = new Controls.XRLanguageLabel();
            this.xrTemperatureUnit = new XRLabel();
            this.lblTemperatureUpperWarningLevel = new Controls.XRLanguageLabel();
            this.xrTemperatureUpperWarningLevel = new XRLabel();
            this.lblBaseStation = new Controls.XRLanguageLabel();
            this.xrBaseStation = new XRLabel();
            this.lblRadioModule = new Controls.XRLanguageLabel();
            this.xrRadioModule = new XRLabel();
            this.lblTemperatureAlarm = new Controls.XRLanguageLabel();
            this.xrTemperatureAlarm = new XRLabel();
            this.lblSetTimeFromPc = new Controls.XRLanguageLabel();
            this.xrSetTimeFromPc = new XRLabel();
            this.lblRemainingPressureBasedOn = new Controls.XRLanguageLabel();
            this.xrRemainingPressureBasedOn = new XRLabel();
            this.lblStorageTimeAlphaTag = new Controls.XRLanguageLabel();
            this.xrStorageTimeAlphaTag = new XRLabel();
            this.lblAutoSleep = new Controls.XRLanguageLabel();
            this.xrAutoSleep = new XRLabel();
            this.lblDefaultDisplay = new Controls.XRLanguageLabel();
            this.xrDefaultDisplay = new XRLabel();
            this.lblPairing = new Controls.XRLanguageLabel();
            this.xrPairing = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // lblReportHeader
            // 
            this.lblReportHeader.ResourceKey = "AlphaScoutDeviceSettings_Header";
            this.lblReportHeader.Text = "Alpha scout device settings";
            // 
            // lblReportDescription
            // 
            this.lblReportDescription.ResourceKey = "AlphaScoutDeviceSettings_Description";
            this.lblReportDescription.Text = "Description";
            // 
            // dataSource
            // 
            this.dataSource.DataSource = typeof(Elronex.AlphaControl.Reports.Models.AlphaScoutDeviceSettingsReportModel);
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.lblSerialNumber,
            this.xrSerialNumber,
            this.lblFirmware,
            this.xrFirmware,
            this.lblRadioModuleFw,
            this.xrRadioModuleFw,
            this.lblSystemTime,
            this.xrSystemTime,
            this.lblSelfTestTime,
            this.xrSelfTestTime,
            this.lblSelfTestSuccess,
            this.xrSelfTestSuccess,
            this.lblUpperWarningLevel,
            this.xrUpperWarningLevel,
            this.lblMiddleWarningLevel,
            this.xrMiddleWarningLevel,
            this.lblLowWarningLevel,
            this.xrLowWarningLevel,
            this.lblTemperatureUnit,
            this.xrTemperatureUnit,
            this.lblTemperatureUpperWarningLevel,
            this.xrTemperatureUpperWarningLevel,
            this.lblBaseStation,
            this.xrBaseStation,
            this.lblRadioModule,
            this.xrRadioModule,
            this.lblTemperatureAlarm,
            this.xrTemperatureAlarm,
            this.lblSetTimeFromPc,
            this.xrSetTimeFromPc,
            this.lblRemainingPressureBasedOn,
            this.xrRemainingPressureBasedOn,
            this.lblStorageTimeAlphaTag,
            this.xrStorageTimeAlphaTag,
            this.lblAutoSleep,
            this.xrAutoSleep,
            this.lblDefaultDisplay,
            this.xrDefaultDisplay,
            this.lblPairing,
            this.xrPairing});
            this.Detail.HeightF = 460F;
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.ResourceKey = "AlphaScoutDeviceSettings_AlphaScoutSerialNumber";
            this.lblSerialNumber.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblSerialNumber.Text = "Alpha scout serial number";
            // 
            // xrSerialNumber
            // 
            this.xrSerialNumber.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AlphaScoutSerialNumber")});
            this.xrSerialNumber.LocationFloat = new DevExpress.Utils.PointFloat(250F, 0F);
            this.xrSerialNumber.Name = "xrSerialNumber";
            this.xrSerialNumber.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblFirmware
            // 
            this.lblFirmware.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
            this.lblFirmware.Name = "lblFirmware";
            this.lblFirmware.ResourceKey = "AlphaScoutDeviceSettings_AlphaScoutFirmware";
            this.lblFirmware.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblFirmware.Text = "Alpha scout firmware";
            // 
            // xrFirmware
            // 
            this.xrFirmware.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DisplayFirmwareVersion")});
            this.xrFirmware.LocationFloat = new DevExpress.Utils.PointFloat(250F, 23F);
            this.xrFirmware.Name = "xrFirmware";
            this.xrFirmware.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblRadioModuleFw
            // 
            this.lblRadioModuleFw.LocationFloat = new DevExpress.Utils.PointFloat(0F, 46F);
            this.lblRadioModuleFw.Name = "lblRadioModuleFw";
            this.lblRadioModuleFw.ResourceKey = "AlphaScoutDeviceSettings_RadioModuleFw";
            this.lblRadioModuleFw.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblRadioModuleFw.Text = "Radio module fw";
            // 
            // xrRadioModuleFw
            // 
            this.xrRadioModuleFw.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "FirmwareRadioModule")});
            this.xrRadioModuleFw.LocationFloat = new DevExpress.Utils.PointFloat(250F, 46F);
            this.xrRadioModuleFw.Name = "xrRadioModuleFw";
            this.xrRadioModuleFw.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblSystemTime
            // 
            this.lblSystemTime.LocationFloat = new DevExpress.Utils.PointFloat(0F, 69F);
            this.lblSystemTime.Name = "lblSystemTime";
            this.lblSystemTime.ResourceKey = "AlphaScoutDeviceSettings_SystemTime";
            this.lblSystemTime.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblSystemTime.Text = "System time";
            // 
            // xrSystemTime
            // 
            this.xrSystemTime.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SystemDateTime")});
            this.xrSystemTime.LocationFloat = new DevExpress.Utils.PointFloat(250F, 69F);
            this.xrSystemTime.Name = "xrSystemTime";
            this.xrSystemTime.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblSelfTestTime
            // 
            this.lblSelfTestTime.LocationFloat = new DevExpress.Utils.PointFloat(0F, 92F);
            this.lblSelfTestTime.Name = "lblSelfTestTime";
            this.lblSelfTestTime.ResourceKey = "AlphaScoutDeviceSettings_SelfTestTime";
            this.lblSelfTestTime.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblSelfTestTime.Text = "Self test time";
            // 
            // xrSelfTestTime
            // 
            this.xrSelfTestTime.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SelfTestDateTime")});
            this.xrSelfTestTime.LocationFloat = new DevExpress.Utils.PointFloat(250F, 92F);
            this.xrSelfTestTime.Name = "xrSelfTestTime";
            this.xrSelfTestTime.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblSelfTestSuccess
            // 
            this.lblSelfTestSuccess.LocationFloat = new DevExpress.Utils.PointFloat(0F, 115F);
            this.lblSelfTestSuccess.Name = "lblSelfTestSuccess";
            this.lblSelfTestSuccess.ResourceKey = "AlphaScoutDeviceSettings_SelfTestSuccess";
            this.lblSelfTestSuccess.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblSelfTestSuccess.Text = "Self test success";
            // 
            // xrSelfTestSuccess
            // 
            this.xrSelfTestSuccess.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SelfTestSuccessful")});
            this.xrSelfTestSuccess.LocationFloat = new DevExpress.Utils.PointFloat(250F, 115F);
            this.xrSelfTestSuccess.Name = "xrSelfTestSuccess";
            this.xrSelfTestSuccess.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblUpperWarningLevel
            // 
            this.lblUpperWarningLevel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 138F);
            this.lblUpperWarningLevel.Name = "lblUpperWarningLevel";
            this.lblUpperWarningLevel.ResourceKey = "AlphaScoutDeviceSettings_UpperWarningLevel";
            this.lblUpperWarningLevel.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblUpperWarningLevel.Text = "Upper warning level";
            // 
            // xrUpperWarningLevel
            // 
            this.xrUpperWarningLevel.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "UpperWarningLevel")});
            this.xrUpperWarningLevel.LocationFloat = new DevExpress.Utils.PointFloat(250F, 138F);
            this.xrUpperWarningLevel.Name = "xrUpperWarningLevel";
            this.xrUpperWarningLevel.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblMiddleWarningLevel
            // 
            this.lblMiddleWarningLevel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 161F);
            this.lblMiddleWarningLevel.Name = "lblMiddleWarningLevel";
            this.lblMiddleWarningLevel.ResourceKey = "AlphaScoutDeviceSettings_MiddleWarningLevel";
            this.lblMiddleWarningLevel.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblMiddleWarningLevel.Text = "Middle warning level";
            // 
            // xrMiddleWarningLevel
            // 
            this.xrMiddleWarningLevel.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "MiddleWarningLevel")});
            this.xrMiddleWarningLevel.LocationFloat = new DevExpress.Utils.PointFloat(250F, 161F);
            this.xrMiddleWarningLevel.Name = "xrMiddleWarningLevel";
            this.xrMiddleWarningLevel.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblLowWarningLevel
            // 
            this.lblLowWarningLevel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 184F);
            this.lblLowWarningLevel.Name = "lblLowWarningLevel";
            this.lblLowWarningLevel.ResourceKey = "AlphaScoutDeviceSettings_LowWarningLevel";
            this.lblLowWarningLevel.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblLowWarningLevel.Text = "Low warning level";
            // 
            // xrLowWarningLevel
            // 
            this.xrLowWarningLevel.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "LowWarningLevel")});
            this.xrLowWarningLevel.LocationFloat = new DevExpress.Utils.PointFloat(250F, 184F);
            this.xrLowWarningLevel.Name = "xrLowWarningLevel";
            this.xrLowWarningLevel.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblTemperatureUnit
            // 
            this.lblTemperatureUnit.LocationFloat = new DevExpress.Utils.PointFloat(0F, 207F);
            this.lblTemperatureUnit.Name = "lblTemperatureUnit";
            this.lblTemperatureUnit.ResourceKey = "AlphaScoutDeviceSettings_TemperatureUnit";
            this.lblTemperatureUnit.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblTemperatureUnit.Text = "Temperature unit";
            // 
            // xrTemperatureUnit
            // 
            this.xrTemperatureUnit.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TemperatureUnit")});
            this.xrTemperatureUnit.LocationFloat = new DevExpress.Utils.PointFloat(250F, 207F);
            this.xrTemperatureUnit.Name = "xrTemperatureUnit";
            this.xrTemperatureUnit.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblTemperatureUpperWarningLevel
            // 
            this.lblTemperatureUpperWarningLevel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 230F);
            this.lblTemperatureUpperWarningLevel.Name = "lblTemperatureUpperWarningLevel";
            this.lblTemperatureUpperWarningLevel.ResourceKey = "AlphaScoutDeviceSettings_TemperatureUpperWarningLevel";
            this.lblTemperatureUpperWarningLevel.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblTemperatureUpperWarningLevel.Text = "Temperature upper warning level";
            // 
            // xrTemperatureUpperWarningLevel
            // 
            this.xrTemperatureUpperWarningLevel.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TemperatureWarningTopLevel")});
            this.xrTemperatureUpperWarningLevel.LocationFloat = new DevExpress.Utils.PointFloat(250F, 230F);
            this.xrTemperatureUpperWarningLevel.Name = "xrTemperatureUpperWarningLevel";
            this.xrTemperatureUpperWarningLevel.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblBaseStation
            // 
            this.lblBaseStation.LocationFloat = new DevExpress.Utils.PointFloat(0F, 253F);
            this.lblBaseStation.Name = "lblBaseStation";
            this.lblBaseStation.ResourceKey = "AlphaScoutDeviceSettings_BaseStation";
            this.lblBaseStation.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblBaseStation.Text = "Base station";
            // 
            // xrBaseStation
            // 
            this.xrBaseStation.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "BaseStation")});
            this.xrBaseStation.LocationFloat = new DevExpress.Utils.PointFloat(250F, 253F);
            this.xrBaseStation.Name = "xrBaseStation";
            this.xrBaseStation.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblRadioModule
            // 
            this.lblRadioModule.LocationFloat = new DevExpress.Utils.PointFloat(0F, 276F);
            this.lblRadioModule.Name = "lblRadioModule";
            this.lblRadioModule.ResourceKey = "AlphaScoutDeviceSettings_RadioModule";
            this.lblRadioModule.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblRadioModule.Text = "Radio module";
            // 
            // xrRadioModule
            // 
            this.xrRadioModule.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "RadioModuleSerialNumber")});
            this.xrRadioModule.LocationFloat = new DevExpress.Utils.PointFloat(250F, 276F);
            this.xrRadioModule.Name = "xrRadioModule";
            this.xrRadioModule.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblTemperatureAlarm
            // 
            this.lblTemperatureAlarm.LocationFloat = new DevExpress.Utils.PointFloat(0F, 299F);
            this.lblTemperatureAlarm.Name = "lblTemperatureAlarm";
            this.lblTemperatureAlarm.ResourceKey = "AlphaScoutDeviceSettings_TemperatureAlarm";
            this.lblTemperatureAlarm.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblTemperatureAlarm.Text = "Temperature alarm";
            // 
            // xrTemperatureAlarm
            // 
            this.xrTemperatureAlarm.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TemperaturAlarmEnabled")});
            this.xrTemperatureAlarm.LocationFloat = new DevExpress.Utils.PointFloat(250F, 299F);
            this.xrTemperatureAlarm.Name = "xrTemperatureAlarm";
            this.xrTemperatureAlarm.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblSetTimeFromPc
            // 
            this.lblSetTimeFromPc.LocationFloat = new DevExpress.Utils.PointFloat(0F, 322F);
            this.lblSetTimeFromPc.Name = "lblSetTimeFromPc";
            this.lblSetTimeFromPc.ResourceKey = "AlphaScoutDeviceSettings_SetTimeFromPc";
            this.lblSetTimeFromPc.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblSetTimeFromPc.Text = "Set time from pc";
            // 
            // xrSetTimeFromPc
            // 
            this.xrSetTimeFromPc.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "IsSetTimeFromPc")});
            this.xrSetTimeFromPc.LocationFloat = new DevExpress.Utils.PointFloat(250F, 322F);
            this.xrSetTimeFromPc.Name = "xrSetTimeFromPc";
            this.xrSetTimeFromPc.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblRemainingPressureBasedOn
            // 
            this.lblRemainingPressureBasedOn.LocationFloat = new DevExpress.Utils.PointFloat(0F, 345F);
            this.lblRemainingPressureBasedOn.Name = "lblRemainingPressureBasedOn";
            this.lblRemainingPressureBasedOn.ResourceKey = "AlphaScoutDeviceSettings_RemainingPressureBasedOn";
            this.lblRemainingPressureBasedOn.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblRemainingPressureBasedOn.Text = "Remaining pressure based on";
            // 
            // xrRemainingPressureBasedOn
            // 
            this.xrRemainingPressureBasedOn.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "RemainingPressureBasedOn")});
            this.xrRemainingPressureBasedOn.LocationFloat = new DevExpress.Utils.PointFloat(250F, 345F);
            this.xrRemainingPressureBasedOn.Name = "xrRemainingPressureBasedOn";
            this.xrRemainingPressureBasedOn.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblStorageTimeAlphaTag
            // 
            this.lblStorageTimeAlphaTag.LocationFloat = new DevExpress.Utils.PointFloat(0F, 368F);
            this.lblStorageTimeAlphaTag.Name = "lblStorageTimeAlphaTag";
            this.lblStorageTimeAlphaTag.ResourceKey = "AlphaScoutDeviceSettings_StorageTimeAlphaTag";
            this.lblStorageTimeAlphaTag.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblStorageTimeAlphaTag.Text = "Storage time alpha tag";
            // 
            // xrStorageTimeAlphaTag
            // 
            this.xrStorageTimeAlphaTag.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "StorageTimeAlphaTag")});
            this.xrStorageTimeAlphaTag.LocationFloat = new DevExpress.Utils.PointFloat(250F, 368F);
            this.xrStorageTimeAlphaTag.Name = "xrStorageTimeAlphaTag";
            this.xrStorageTimeAlphaTag.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblAutoSleep
            // 
            this.lblAutoSleep.LocationFloat = new DevExpress.Utils.PointFloat(0F, 391F);
            this.lblAutoSleep.Name = "lblAutoSleep";
            this.lblAutoSleep.ResourceKey = "AlphaScoutDeviceSettings_AutoSleep";
            this.lblAutoSleep.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblAutoSleep.Text = "Auto sleep";
            // 
            // xrAutoSleep
            // 
            this.xrAutoSleep.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AutoSleep")});
            this.xrAutoSleep.LocationFloat = new DevExpress.Utils.PointFloat(250F, 391F);
            this.xrAutoSleep.Name = "xrAutoSleep";
            this.xrAutoSleep.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblDefaultDisplay
            // 
            this.lblDefaultDisplay.LocationFloat = new DevExpress.Utils.PointFloat(0F, 414F);
            this.lblDefaultDisplay.Name = "lblDefaultDisplay";
            this.lblDefaultDisplay.ResourceKey = "AlphaScoutDeviceSettings_DefaultDisplay";
            this.lblDefaultDisplay.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblDefaultDisplay.Text = "Default display";
            // 
            // xrDefaultDisplay
            // 
            this.xrDefaultDisplay.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DefaultDisplay")});
            this.xrDefaultDisplay.LocationFloat = new DevExpress.Utils.PointFloat(250F, 414F);
            this.xrDefaultDisplay.Name = "xrDefaultDisplay";
            this.xrDefaultDisplay.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // lblPairing
            // 
            this.lblPairing.LocationFloat = new DevExpress.Utils.PointFloat(0F, 437F);
            this.lblPairing.Name = "lblPairing";
            this.lblPairing.ResourceKey = "AlphaScoutDeviceSettings_Pairing";
            this.lblPairing.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.lblPairing.Text = "Pairing";
            // 
            // xrPairing
            // 
            this.xrPairing.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pairing")});
            this.xrPairing.LocationFloat = new DevExpress.Utils.PointFloat(250F, 437F);
            this.xrPairing.Name = "xrPairing";
            this.xrPairing.SizeF = new System.Drawing.SizeF(400F, 23F);
            // 
            // AlphaScoutDeviceSettingsReport
            // 
            this.DataSource = this.dataSource;
            ((System.ComponentModel.ISupportInitialize)(this.dataSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        private IContainer components;
        /// <summary>
        /// At design time it holds only the model type, so each value label's binding resolves by
        /// property name, e.g. AlphaScoutSerialNumber.
        /// </summary>
        private System.Windows.Forms.BindingSource dataSource;
        /// <summary>
        /// Each row is 23 units high. A caption sits at x 0 with width 250, and its value at x 250
        /// with width 400, at y = 23 × row. The twentieth row, pairing, sits at 437 and ends at
        /// 460, which is the Detail band's height, so a new row needs the band raised by 23.
        /// </summary>
        private Controls.XRLanguageLabel lblSerialNumber;
        private XRLabel xrSerialNumber;
        private Controls.XRLanguageLabel lblFirmware;
        private XRLabel xrFirmware;
        private Controls.XRLanguageLabel lblRadioModuleFw;
        private XRLabel xrRadioModuleFw;
        private Controls.XRLanguageLabel lblSystemTime;
        private XRLabel xrSystemTime;
        private Controls.XRLanguageLabel lblSelfTestTime;
        private XRLabel xrSelfTestTime;
        private Controls.XRLanguageLabel lblSelfTestSuccess;
        private XRLabel xrSelfTestSuccess;
        private Controls.XRLanguageLabel lblUpperWarningLevel;
        private XRLabel xrUpperWarningLevel;
        private Controls.XRLanguageLabel lblMiddleWarningLevel;
        private XRLabel xrMiddleWarningLevel;
        private Controls.XRLanguageLabel lblLowWarningLevel;
        private XRLabel xrLowWarningLevel;
        private Controls.XRLanguageLabel lblTemperatureUnit;
        private XRLabel xrTemperatureUnit;
        private Controls.XRLanguageLabel lblTemperatureUpperWarningLevel;
        /// <summary>
        /// Bound to TemperatureWarningTopLevel, so the binding name differs from the label name and
        /// caption key.
        /// </summary>
        private XRLabel xrTemperatureUpperWarningLevel;
        private Controls.XRLanguageLabel lblBaseStation;
        private XRLabel xrBaseStation;
        private Controls.XRLanguageLabel lblRadioModule;
        private XRLabel xrRadioModule;
        private Controls.XRLanguageLabel lblTemperatureAlarm;
        /// <summary>
        /// Binds by the exact name TemperaturAlarmEnabled, so the model property must keep that
        /// spelling.
        /// </summary>
        private XRLabel xrTemperatureAlarm;
        private Controls.XRLanguageLabel lblSetTimeFromPc;
        private XRLabel xrSetTimeFromPc;
        private Controls.XRLanguageLabel lblRemainingPressureBasedOn;
        private XRLabel xrRemainingPressureBasedOn;
        private Controls.XRLanguageLabel lblStorageTimeAlphaTag;
        private XRLabel xrStorageTimeAlphaTag;
        private Controls.XRLanguageLabel lblAutoSleep;
        private XRLabel xrAutoSleep;
        private Controls.XRLanguageLabel lblDefaultDisplay;
        private XRLabel xrDefaultDisplay;
        private Controls.XRLanguageLabel lblPairing;
        private XRLabel xrPairing;
    }
}
