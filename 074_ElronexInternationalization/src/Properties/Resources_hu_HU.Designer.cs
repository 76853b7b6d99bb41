namespace Elronex.Internationalization.Properties {
    /// <summary>
    ///   A lokalizált karakterláncok kereséséhez használatos erősen kötött erőforrásosztály stb.
    /// </summary>
    // To add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources_hu_HU {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources_hu_HU() {
        }
        
        /// <summary>
        ///   A belsőleg használt ResourceManager-példány visszaadása.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Elronex.Internationalization.Properties.Resources_hu-HU", typeof(Resources_hu_HU).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Az ebben az erőforrás osztályban lévő összes erőforráshoz használt aktuális szál
        ///   CurrentUICulture tulajdonságainak felülírása az aktuális szál számára.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AUTO_SLEEP_MODE {
            get {
                return ResourceManager.GetString("AUTO_SLEEP_MODE", resourceCulture);
            }
        }
        
        internal static string Butane {
            get {
                return ResourceManager.GetString("Butane", resourceCulture);
            }
        }
        
        internal static string CHECK_FOR_UPDATE {
            get {
                return ResourceManager.GetString("CHECK_FOR_UPDATE", resourceCulture);
            }
        }
        
        internal static string Combustible {
            get {
                return ResourceManager.GetString("Combustible", resourceCulture);
            }
        }
        
        internal static string DeficiencyAlarm {
            get {
                return ResourceManager.GetString("DeficiencyAlarm", resourceCulture);
            }
        }
        
        internal static string DeficiencyWarn {
            get {
                return ResourceManager.GetString("DeficiencyWarn", resourceCulture);
            }
        }
        
        internal static string DuoTox {
            get {
                return ResourceManager.GetString("DuoTox", resourceCulture);
            }
        }
        
        internal static string Excel {
            get {
                return ResourceManager.GetString("Excel", resourceCulture);
            }
        }
        
        internal static string ExposureAlarm {
            get {
                return ResourceManager.GetString("ExposureAlarm", resourceCulture);
            }
        }
        
        internal static string ExposureWarn {
            get {
                return ResourceManager.GetString("ExposureWarn", resourceCulture);
            }
        }
        
        internal static string FLOW_TEST_ENABLED {
            get {
                return ResourceManager.GetString("FLOW_TEST_ENABLED", resourceCulture);
            }
        }
        
        internal static string Hydrogen {
            get {
                return ResourceManager.GetString("Hydrogen", resourceCulture);
            }
        }
        
        internal static string IR {
            get {
                return ResourceManager.GetString("IR", resourceCulture);
            }
        }
        
        internal static string LITHIUM_REPLACEABLE {
            get {
                return ResourceManager.GetString("LITHIUM_REPLACEABLE", resourceCulture);
            }
        }
        
        internal static string Methane {
            get {
                return ResourceManager.GetString("Methane", resourceCulture);
            }
        }
        
        internal static string mgm3 {
            get {
                return ResourceManager.GetString("mgm3", resourceCulture);
            }
        }
        
        internal static string Nonane {
            get {
                return ResourceManager.GetString("Nonane", resourceCulture);
            }
        }
        
        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        internal static string Oxygen {
            get {
                return ResourceManager.GetString("Oxygen", resourceCulture);
            }
        }
        
        internal static string PctLEL {
            get {
                return ResourceManager.GetString("PctLEL", resourceCulture);
            }
        }
        
        internal static string PctVolume {
            get {
                return ResourceManager.GetString("PctVolume", resourceCulture);
            }
        }
        
        internal static string PDF {
            get {
                return ResourceManager.GetString("PDF", resourceCulture);
            }
        }
        
        internal static string Pentane {
            get {
                return ResourceManager.GetString("Pentane", resourceCulture);
            }
        }
        
        internal static string PID {
            get {
                return ResourceManager.GetString("PID", resourceCulture);
            }
        }
        
        internal static string PPM {
            get {
                return ResourceManager.GetString("PPM", resourceCulture);
            }
        }
        
        internal static string Propane {
            get {
                return ResourceManager.GetString("Propane", resourceCulture);
            }
        }
        
        internal static string REPORT_FONT {
            get {
                return ResourceManager.GetString("REPORT_FONT", resourceCulture);
            }
        }
        
        internal static string resAbout {
            get {
                return ResourceManager.GetString("resAbout", resourceCulture);
            }
        }
        
        internal static string resAboutDescription {
            get {
                return ResourceManager.GetString("resAboutDescription", resourceCulture);
            }
        }
        
        internal static string resAccessDenied {
            get {
                return ResourceManager.GetString("resAccessDenied", resourceCulture);
            }
        }
        
        internal static string resAcquire {
            get {
                return ResourceManager.GetString("resAcquire", resourceCulture);
            }
        }
        
        internal static string resActisysAdapter {
            get {
                return ResourceManager.GetString("resActisysAdapter", resourceCulture);
            }
        }
        
        internal static string resAddition {
            get {
                return ResourceManager.GetString("resAddition", resourceCulture);
            }
        }
        
        internal static string resAirBalance {
            get {
                return ResourceManager.GetString("resAirBalance", resourceCulture);
            }
        }
        
        internal static string resAlarm {
            get {
                return ResourceManager.GetString("resAlarm", resourceCulture);
            }
        }
        
        internal static string resAlarmSetpointFormat {
            get {
                return ResourceManager.GetString("resAlarmSetpointFormat", resourceCulture);
            }
        }
        
        internal static string resAlarmSettings {
            get {
                return ResourceManager.GetString("resAlarmSettings", resourceCulture);
            }
        }
        
        internal static string resAlarmTitle {
            get {
                return ResourceManager.GetString("resAlarmTitle", resourceCulture);
            }
        }
        
        internal static string resAlarmType {
            get {
                return ResourceManager.GetString("resAlarmType", resourceCulture);
            }
        }
        
        internal static string resAlkaline {
            get {
                return ResourceManager.GetString("resAlkaline", resourceCulture);
            }
        }
        
        internal static string resAllFilesFilter {
            get {
                return ResourceManager.GetString("resAllFilesFilter", resourceCulture);
            }
        }
        
        internal static string resApply {
            get {
                return ResourceManager.GetString("resApply", resourceCulture);
            }
        }
        
        internal static string resAppName {
            get {
                return ResourceManager.GetString("resAppName", resourceCulture);
            }
        }
        
        internal static string resArchive {
            get {
                return ResourceManager.GetString("resArchive", resourceCulture);
            }
        }
        
        internal static string resArgException {
            get {
                return ResourceManager.GetString("resArgException", resourceCulture);
            }
        }
        
        internal static string resArgNullException {
            get {
                return ResourceManager.GetString("resArgNullException", resourceCulture);
            }
        }
        
        internal static string resArgOutOfRangeException {
            get {
                return ResourceManager.GetString("resArgOutOfRangeException", resourceCulture);
            }
        }
        
        internal static string resAttachRemote {
            get {
                return ResourceManager.GetString("resAttachRemote", resourceCulture);
            }
        }
        
        internal static string resAudibleAlarm {
            get {
                return ResourceManager.GetString("resAudibleAlarm", resourceCulture);
            }
        }
        
        internal static string resAverage {
            get {
                return ResourceManager.GetString("resAverage", resourceCulture);
            }
        }
        
        internal static string resAverageReadings {
            get {
                return ResourceManager.GetString("resAverageReadings", resourceCulture);
            }
        }
        
        internal static string resAvg {
            get {
                return ResourceManager.GetString("resAvg", resourceCulture);
            }
        }
        
        internal static string resBack {
            get {
                return ResourceManager.GetString("resBack", resourceCulture);
            }
        }
        
        internal static string resBacklight {
            get {
                return ResourceManager.GetString("resBacklight", resourceCulture);
            }
        }
        
        internal static string resBacklightTimeout {
            get {
                return ResourceManager.GetString("resBacklightTimeout", resourceCulture);
            }
        }
        
        internal static string resBackWithArrow {
            get {
                return ResourceManager.GetString("resBackWithArrow", resourceCulture);
            }
        }
        
        internal static string resBattery {
            get {
                return ResourceManager.GetString("resBattery", resourceCulture);
            }
        }
        
        internal static string resBatteryRemoved {
            get {
                return ResourceManager.GetString("resBatteryRemoved", resourceCulture);
            }
        }
        
        internal static string resBatteryShutdown {
            get {
                return ResourceManager.GetString("resBatteryShutdown", resourceCulture);
            }
        }
        
        internal static string resBumpTest {
            get {
                return ResourceManager.GetString("resBumpTest", resourceCulture);
            }
        }
        
        internal static string resCalDue {
            get {
                return ResourceManager.GetString("resCalDue", resourceCulture);
            }
        }
        
        internal static string resCalGas {
            get {
                return ResourceManager.GetString("resCalGas", resourceCulture);
            }
        }
        
        internal static string resCalGasTitle {
            get {
                return ResourceManager.GetString("resCalGasTitle", resourceCulture);
            }
        }
        
        internal static string resCalibration {
            get {
                return ResourceManager.GetString("resCalibration", resourceCulture);
            }
        }
        
        internal static string resCalSpan {
            get {
                return ResourceManager.GetString("resCalSpan", resourceCulture);
            }
        }
        
        internal static string resCalSpanFail {
            get {
                return ResourceManager.GetString("resCalSpanFail", resourceCulture);
            }
        }
        
        internal static string resCalTitle {
            get {
                return ResourceManager.GetString("resCalTitle", resourceCulture);
            }
        }
        
        internal static string resCalZero {
            get {
                return ResourceManager.GetString("resCalZero", resourceCulture);
            }
        }
        
        internal static string resCancel {
            get {
                return ResourceManager.GetString("resCancel", resourceCulture);
            }
        }
        
        internal static string resChangeDataDirectory {
            get {
                return ResourceManager.GetString("resChangeDataDirectory", resourceCulture);
            }
        }
        
        internal static string resChangeFont {
            get {
                return ResourceManager.GetString("resChangeFont", resourceCulture);
            }
        }
        
        internal static string resChangeSecurityLevel {
            get {
                return ResourceManager.GetString("resChangeSecurityLevel", resourceCulture);
            }
        }
        
        internal static string resChartLabel {
            get {
                return ResourceManager.GetString("resChartLabel", resourceCulture);
            }
        }
        
        internal static string resCharts {
            get {
                return ResourceManager.GetString("resCharts", resourceCulture);
            }
        }
        
        internal static string resCheckDriverNotifier {
            get {
                return ResourceManager.GetString("resCheckDriverNotifier", resourceCulture);
            }
        }
        
        internal static string resCheckInstrumentPassword {
            get {
                return ResourceManager.GetString("resCheckInstrumentPassword", resourceCulture);
            }
        }
        
        internal static string resCheckSerial {
            get {
                return ResourceManager.GetString("resCheckSerial", resourceCulture);
            }
        }
        
        internal static string resClearLog {
            get {
                return ResourceManager.GetString("resClearLog", resourceCulture);
            }
        }
        
        internal static string resClearPeriodic {
            get {
                return ResourceManager.GetString("resClearPeriodic", resourceCulture);
            }
        }
        
        internal static string resClearSession {
            get {
                return ResourceManager.GetString("resClearSession", resourceCulture);
            }
        }
        
        internal static string resClose {
            get {
                return ResourceManager.GetString("resClose", resourceCulture);
            }
        }
        
        internal static string resCloseDialog {
            get {
                return ResourceManager.GetString("resCloseDialog", resourceCulture);
            }
        }
        
        internal static string resCodedError {
            get {
                return ResourceManager.GetString("resCodedError", resourceCulture);
            }
        }
        
        internal static string resCombined {
            get {
                return ResourceManager.GetString("resCombined", resourceCulture);
            }
        }
        
        internal static string resCombinedReportLabel {
            get {
                return ResourceManager.GetString("resCombinedReportLabel", resourceCulture);
            }
        }
        
        internal static string resCommSettings {
            get {
                return ResourceManager.GetString("resCommSettings", resourceCulture);
            }
        }
        
        internal static string resCommunication {
            get {
                return ResourceManager.GetString("resCommunication", resourceCulture);
            }
        }
        
        internal static string resCompany {
            get {
                return ResourceManager.GetString("resCompany", resourceCulture);
            }
        }
        
        internal static string resConfidenceLed {
            get {
                return ResourceManager.GetString("resConfidenceLed", resourceCulture);
            }
        }
        
        internal static string resConfiguration {
            get {
                return ResourceManager.GetString("resConfiguration", resourceCulture);
            }
        }
        
        internal static string resConnectionRequest {
            get {
                return ResourceManager.GetString("resConnectionRequest", resourceCulture);
            }
        }
        
        internal static string resConnectionRequired {
            get {
                return ResourceManager.GetString("resConnectionRequired", resourceCulture);
            }
        }
        
        internal static string resConnectionWizard {
            get {
                return ResourceManager.GetString("resConnectionWizard", resourceCulture);
            }
        }
        
        internal static string resCopy {
            get {
                return ResourceManager.GetString("resCopy", resourceCulture);
            }
        }
        
        internal static string resCredentialsMissing {
            get {
                return ResourceManager.GetString("resCredentialsMissing", resourceCulture);
            }
        }
        
        internal static string resCurrentPage {
            get {
                return ResourceManager.GetString("resCurrentPage", resourceCulture);
            }
        }
        
        internal static string resCustom {
            get {
                return ResourceManager.GetString("resCustom", resourceCulture);
            }
        }
        
        internal static string resCylinder {
            get {
                return ResourceManager.GetString("resCylinder", resourceCulture);
            }
        }
        
        internal static string resDataChart {
            get {
                return ResourceManager.GetString("resDataChart", resourceCulture);
            }
        }
        
        internal static string resDataChartTitle {
            get {
                return ResourceManager.GetString("resDataChartTitle", resourceCulture);
            }
        }
        
        internal static string resDatalogOptions {
            get {
                return ResourceManager.GetString("resDatalogOptions", resourceCulture);
            }
        }
        
        internal static string resDate {
            get {
                return ResourceManager.GetString("resDate", resourceCulture);
            }
        }
        
        internal static string resDays {
            get {
                return ResourceManager.GetString("resDays", resourceCulture);
            }
        }
        
        internal static string resDaysFromNow {
            get {
                return ResourceManager.GetString("resDaysFromNow", resourceCulture);
            }
        }
        
        internal static string resDefaultFont {
            get {
                return ResourceManager.GetString("resDefaultFont", resourceCulture);
            }
        }
        
        internal static string resDeficiencyAlarm {
            get {
                return ResourceManager.GetString("resDeficiencyAlarm", resourceCulture);
            }
        }
        
        internal static string resDeficiencyWarn {
            get {
                return ResourceManager.GetString("resDeficiencyWarn", resourceCulture);
            }
        }
        
        internal static string resDegCelcius {
            get {
                return ResourceManager.GetString("resDegCelcius", resourceCulture);
            }
        }
        
        internal static string resDegrees {
            get {
                return ResourceManager.GetString("resDegrees", resourceCulture);
            }
        }
        
        internal static string resDelete {
            get {
                return ResourceManager.GetString("resDelete", resourceCulture);
            }
        }
        
        internal static string resDeletePrompt {
            get {
                return ResourceManager.GetString("resDeletePrompt", resourceCulture);
            }
        }
        
        internal static string resDepartment {
            get {
                return ResourceManager.GetString("resDepartment", resourceCulture);
            }
        }
        
        internal static string resDevice {
            get {
                return ResourceManager.GetString("resDevice", resourceCulture);
            }
        }
        
        internal static string resDeviceNotifier {
            get {
                return ResourceManager.GetString("resDeviceNotifier", resourceCulture);
            }
        }
        
        internal static string resDevicePassword {
            get {
                return ResourceManager.GetString("resDevicePassword", resourceCulture);
            }
        }
        
        internal static string resDirectory {
            get {
                return ResourceManager.GetString("resDirectory", resourceCulture);
            }
        }
        
        internal static string resDisabled {
            get {
                return ResourceManager.GetString("resDisabled", resourceCulture);
            }
        }
        
        internal static string resDocumentMap {
            get {
                return ResourceManager.GetString("resDocumentMap", resourceCulture);
            }
        }
        
        internal static string resDongleSetupNotifier {
            get {
                return ResourceManager.GetString("resDongleSetupNotifier", resourceCulture);
            }
        }
        
        internal static string resDownload {
            get {
                return ResourceManager.GetString("resDownload", resourceCulture);
            }
        }
        
        internal static string resDownloadAborted {
            get {
                return ResourceManager.GetString("resDownloadAborted", resourceCulture);
            }
        }
        
        internal static string resDownloadDialog {
            get {
                return ResourceManager.GetString("resDownloadDialog", resourceCulture);
            }
        }
        
        internal static string resDownloadFailure {
            get {
                return ResourceManager.GetString("resDownloadFailure", resourceCulture);
            }
        }
        
        internal static string resDownloadFinished {
            get {
                return ResourceManager.GetString("resDownloadFinished", resourceCulture);
            }
        }
        
        internal static string resDownloading {
            get {
                return ResourceManager.GetString("resDownloading", resourceCulture);
            }
        }
        
        internal static string resDownloadingCal {
            get {
                return ResourceManager.GetString("resDownloadingCal", resourceCulture);
            }
        }
        
        internal static string resDownloadingPeriodic {
            get {
                return ResourceManager.GetString("resDownloadingPeriodic", resourceCulture);
            }
        }
        
        internal static string resDownloadingSession {
            get {
                return ResourceManager.GetString("resDownloadingSession", resourceCulture);
            }
        }
        
        internal static string resDownloadingSettings {
            get {
                return ResourceManager.GetString("resDownloadingSettings", resourceCulture);
            }
        }
        
        internal static string resDownloadOptions {
            get {
                return ResourceManager.GetString("resDownloadOptions", resourceCulture);
            }
        }
        
        internal static string resEnable {
            get {
                return ResourceManager.GetString("resEnable", resourceCulture);
            }
        }
        
        internal static string resEnabled {
            get {
                return ResourceManager.GetString("resEnabled", resourceCulture);
            }
        }
        
        internal static string resError {
            get {
                return ResourceManager.GetString("resError", resourceCulture);
            }
        }
        
        internal static string resErrorCode {
            get {
                return ResourceManager.GetString("resErrorCode", resourceCulture);
            }
        }
        
        internal static string resEuro1 {
            get {
                return ResourceManager.GetString("resEuro1", resourceCulture);
            }
        }
        
        internal static string resEuro2 {
            get {
                return ResourceManager.GetString("resEuro2", resourceCulture);
            }
        }
        
        internal static string resEvent {
            get {
                return ResourceManager.GetString("resEvent", resourceCulture);
            }
        }
        
        internal static string resEventCode {
            get {
                return ResourceManager.GetString("resEventCode", resourceCulture);
            }
        }
        
        internal static string resEventReportLabel {
            get {
                return ResourceManager.GetString("resEventReportLabel", resourceCulture);
            }
        }
        
        internal static string resEventType {
            get {
                return ResourceManager.GetString("resEventType", resourceCulture);
            }
        }
        
        internal static string resExit {
            get {
                return ResourceManager.GetString("resExit", resourceCulture);
            }
        }
        
        internal static string resExplorer {
            get {
                return ResourceManager.GetString("resExplorer", resourceCulture);
            }
        }
        
        internal static string resExport {
            get {
                return ResourceManager.GetString("resExport", resourceCulture);
            }
        }
        
        internal static string resExposureAlarm {
            get {
                return ResourceManager.GetString("resExposureAlarm", resourceCulture);
            }
        }
        
        internal static string resExposurePeak {
            get {
                return ResourceManager.GetString("resExposurePeak", resourceCulture);
            }
        }
        
        internal static string resExposureWarn {
            get {
                return ResourceManager.GetString("resExposureWarn", resourceCulture);
            }
        }
        
        internal static string resExt {
            get {
                return ResourceManager.GetString("resExt", resourceCulture);
            }
        }
        
        internal static string resFactory {
            get {
                return ResourceManager.GetString("resFactory", resourceCulture);
            }
        }
        
        internal static string resFail {
            get {
                return ResourceManager.GetString("resFail", resourceCulture);
            }
        }
        
        internal static string resFailToConnect {
            get {
                return ResourceManager.GetString("resFailToConnect", resourceCulture);
            }
        }
        
        internal static string resFailureNotice {
            get {
                return ResourceManager.GetString("resFailureNotice", resourceCulture);
            }
        }
        
        internal static string resFalseValue {
            get {
                return ResourceManager.GetString("resFalseValue", resourceCulture);
            }
        }
        
        internal static string resFASCancel {
            get {
                return ResourceManager.GetString("resFASCancel", resourceCulture);
            }
        }
        
        internal static string resFASOK {
            get {
                return ResourceManager.GetString("resFASOK", resourceCulture);
            }
        }
        
        internal static string resFault {
            get {
                return ResourceManager.GetString("resFault", resourceCulture);
            }
        }
        
        internal static string resFile {
            get {
                return ResourceManager.GetString("resFile", resourceCulture);
            }
        }
        
        internal static string resFileDoesNotExist {
            get {
                return ResourceManager.GetString("resFileDoesNotExist", resourceCulture);
            }
        }
        
        internal static string resFiles {
            get {
                return ResourceManager.GetString("resFiles", resourceCulture);
            }
        }
        
        internal static string resFileSaveException {
            get {
                return ResourceManager.GetString("resFileSaveException", resourceCulture);
            }
        }
        
        internal static string resFind {
            get {
                return ResourceManager.GetString("resFind", resourceCulture);
            }
        }
        
        internal static string resFindNext {
            get {
                return ResourceManager.GetString("resFindNext", resourceCulture);
            }
        }
        
        internal static string resFinish {
            get {
                return ResourceManager.GetString("resFinish", resourceCulture);
            }
        }
        
        internal static string resFinishNotifier {
            get {
                return ResourceManager.GetString("resFinishNotifier", resourceCulture);
            }
        }
        
        internal static string resFirmware {
            get {
                return ResourceManager.GetString("resFirmware", resourceCulture);
            }
        }
        
        internal static string resFirstPage {
            get {
                return ResourceManager.GetString("resFirstPage", resourceCulture);
            }
        }
        
        internal static string resFloat {
            get {
                return ResourceManager.GetString("resFloat", resourceCulture);
            }
        }
        
        internal static string resFlowTest {
            get {
                return ResourceManager.GetString("resFlowTest", resourceCulture);
            }
        }
        
        internal static string resFont {
            get {
                return ResourceManager.GetString("resFont", resourceCulture);
            }
        }
        
        internal static string resFreshAirSetup {
            get {
                return ResourceManager.GetString("resFreshAirSetup", resourceCulture);
            }
        }
        
        internal static string resGas {
            get {
                return ResourceManager.GetString("resGas", resourceCulture);
            }
        }
        
        internal static string resGasMixture {
            get {
                return ResourceManager.GetString("resGasMixture", resourceCulture);
            }
        }
        
        internal static string resGasValue {
            get {
                return ResourceManager.GetString("resGasValue", resourceCulture);
            }
        }
        
        internal static string resGeneral {
            get {
                return ResourceManager.GetString("resGeneral", resourceCulture);
            }
        }
        
        internal static string resGeneralOptions {
            get {
                return ResourceManager.GetString("resGeneralOptions", resourceCulture);
            }
        }
        
        internal static string resGenerate {
            get {
                return ResourceManager.GetString("resGenerate", resourceCulture);
            }
        }
        
        internal static string resGeneric {
            get {
                return ResourceManager.GetString("resGeneric", resourceCulture);
            }
        }
        
        internal static string resHelp {
            get {
                return ResourceManager.GetString("resHelp", resourceCulture);
            }
        }
        
        internal static string resHours {
            get {
                return ResourceManager.GetString("resHours", resourceCulture);
            }
        }
        
        internal static string resInfraredAdapter {
            get {
                return ResourceManager.GetString("resInfraredAdapter", resourceCulture);
            }
        }
        
        internal static string resInitialSetupNotifier {
            get {
                return ResourceManager.GetString("resInitialSetupNotifier", resourceCulture);
            }
        }
        
        internal static string resInstrument {
            get {
                return ResourceManager.GetString("resInstrument", resourceCulture);
            }
        }
        
        internal static string resInstrumentOptions {
            get {
                return ResourceManager.GetString("resInstrumentOptions", resourceCulture);
            }
        }
        
        internal static string resInstrumentSetup {
            get {
                return ResourceManager.GetString("resInstrumentSetup", resourceCulture);
            }
        }
        
        internal static string resInt {
            get {
                return ResourceManager.GetString("resInt", resourceCulture);
            }
        }
        
        internal static string resIntegralPump {
            get {
                return ResourceManager.GetString("resIntegralPump", resourceCulture);
            }
        }
        
        internal static string resIntegrityFailure {
            get {
                return ResourceManager.GetString("resIntegrityFailure", resourceCulture);
            }
        }
        
        internal static string resIntnAddOnPump {
            get {
                return ResourceManager.GetString("resIntnAddOnPump", resourceCulture);
            }
        }
        
        internal static string resInvalidFile {
            get {
                return ResourceManager.GetString("resInvalidFile", resourceCulture);
            }
        }
        
        internal static string resInvalidPassword {
            get {
                return ResourceManager.GetString("resInvalidPassword", resourceCulture);
            }
        }
        
        internal static string resLabel {
            get {
                return ResourceManager.GetString("resLabel", resourceCulture);
            }
        }
        
        internal static string resLanguages {
            get {
                return ResourceManager.GetString("resLanguages", resourceCulture);
            }
        }
        
        internal static string resLastCalibration {
            get {
                return ResourceManager.GetString("resLastCalibration", resourceCulture);
            }
        }
        
        internal static string resLastPage {
            get {
                return ResourceManager.GetString("resLastPage", resourceCulture);
            }
        }
        
        internal static string resLastZero {
            get {
                return ResourceManager.GetString("resLastZero", resourceCulture);
            }
        }
        
        internal static string resLatch {
            get {
                return ResourceManager.GetString("resLatch", resourceCulture);
            }
        }
        
        internal static string resLatching {
            get {
                return ResourceManager.GetString("resLatching", resourceCulture);
            }
        }
        
        internal static string resLiION {
            get {
                return ResourceManager.GetString("resLiION", resourceCulture);
            }
        }
        
        internal static string resLocation {
            get {
                return ResourceManager.GetString("resLocation", resourceCulture);
            }
        }
        
        internal static string resLogClearNotice {
            get {
                return ResourceManager.GetString("resLogClearNotice", resourceCulture);
            }
        }
        
        internal static string resLoggingIntervals {
            get {
                return ResourceManager.GetString("resLoggingIntervals", resourceCulture);
            }
        }
        
        internal static string resLogoTitle {
            get {
                return ResourceManager.GetString("resLogoTitle", resourceCulture);
            }
        }
        
        internal static string resManDown {
            get {
                return ResourceManager.GetString("resManDown", resourceCulture);
            }
        }
        
        internal static string resMax {
            get {
                return ResourceManager.GetString("resMax", resourceCulture);
            }
        }
        
        internal static string resMaximum {
            get {
                return ResourceManager.GetString("resMaximum", resourceCulture);
            }
        }
        
        internal static string resMaxPress {
            get {
                return ResourceManager.GetString("resMaxPress", resourceCulture);
            }
        }
        
        internal static string resMaxPressure {
            get {
                return ResourceManager.GetString("resMaxPressure", resourceCulture);
            }
        }
        
        internal static string resMaxTemp {
            get {
                return ResourceManager.GetString("resMaxTemp", resourceCulture);
            }
        }
        
        internal static string resMaxTemperature {
            get {
                return ResourceManager.GetString("resMaxTemperature", resourceCulture);
            }
        }
        
        internal static string resMilitaryTime {
            get {
                return ResourceManager.GetString("resMilitaryTime", resourceCulture);
            }
        }
        
        internal static string resMin {
            get {
                return ResourceManager.GetString("resMin", resourceCulture);
            }
        }
        
        internal static string resMinimum {
            get {
                return ResourceManager.GetString("resMinimum", resourceCulture);
            }
        }
        
        internal static string resMinPress {
            get {
                return ResourceManager.GetString("resMinPress", resourceCulture);
            }
        }
        
        internal static string resMinPressure {
            get {
                return ResourceManager.GetString("resMinPressure", resourceCulture);
            }
        }
        
        internal static string resMinTemp {
            get {
                return ResourceManager.GetString("resMinTemp", resourceCulture);
            }
        }
        
        internal static string resMinTemperature {
            get {
                return ResourceManager.GetString("resMinTemperature", resourceCulture);
            }
        }
        
        internal static string resMM {
            get {
                return ResourceManager.GetString("resMM", resourceCulture);
            }
        }
        
        internal static string resMode {
            get {
                return ResourceManager.GetString("resMode", resourceCulture);
            }
        }
        
        internal static string resModel {
            get {
                return ResourceManager.GetString("resModel", resourceCulture);
            }
        }
        
        internal static string resModeSwitchNotice {
            get {
                return ResourceManager.GetString("resModeSwitchNotice", resourceCulture);
            }
        }
        
        internal static string resMonthsLeft {
            get {
                return ResourceManager.GetString("resMonthsLeft", resourceCulture);
            }
        }
        
        internal static string resNA {
            get {
                return ResourceManager.GetString("resNA", resourceCulture);
            }
        }
        
        internal static string resName {
            get {
                return ResourceManager.GetString("resName", resourceCulture);
            }
        }
        
        internal static string resNew {
            get {
                return ResourceManager.GetString("resNew", resourceCulture);
            }
        }
        
        internal static string resNextPage {
            get {
                return ResourceManager.GetString("resNextPage", resourceCulture);
            }
        }
        
        internal static string resNextWithArrow {
            get {
                return ResourceManager.GetString("resNextWithArrow", resourceCulture);
            }
        }
        
        internal static string resNicad {
            get {
                return ResourceManager.GetString("resNicad", resourceCulture);
            }
        }
        
        internal static string resNiMH {
            get {
                return ResourceManager.GetString("resNiMH", resourceCulture);
            }
        }
        
        internal static string resNitrogenBalance {
            get {
                return ResourceManager.GetString("resNitrogenBalance", resourceCulture);
            }
        }
        
        internal static string resNo {
            get {
                return ResourceManager.GetString("resNo", resourceCulture);
            }
        }
        
        internal static string resNoDevice {
            get {
                return ResourceManager.GetString("resNoDevice", resourceCulture);
            }
        }
        
        internal static string resNoDriver {
            get {
                return ResourceManager.GetString("resNoDriver", resourceCulture);
            }
        }
        
        internal static string resNoErrors {
            get {
                return ResourceManager.GetString("resNoErrors", resourceCulture);
            }
        }
        
        internal static string resNoMoreMatches {
            get {
                return ResourceManager.GetString("resNoMoreMatches", resourceCulture);
            }
        }
        
        internal static string resNone {
            get {
                return ResourceManager.GetString("resNone", resourceCulture);
            }
        }
        
        internal static string resNonLatching {
            get {
                return ResourceManager.GetString("resNonLatching", resourceCulture);
            }
        }
        
        internal static string resNoPump {
            get {
                return ResourceManager.GetString("resNoPump", resourceCulture);
            }
        }
        
        internal static string resNormal {
            get {
                return ResourceManager.GetString("resNormal", resourceCulture);
            }
        }
        
        internal static string resNull {
            get {
                return ResourceManager.GetString("resNull", resourceCulture);
            }
        }
        
        internal static string resNullValue {
            get {
                return ResourceManager.GetString("resNullValue", resourceCulture);
            }
        }
        
        internal static string resObjectVivisector {
            get {
                return ResourceManager.GetString("resObjectVivisector", resourceCulture);
            }
        }
        
        internal static string resOff {
            get {
                return ResourceManager.GetString("resOff", resourceCulture);
            }
        }
        
        internal static string resOk {
            get {
                return ResourceManager.GetString("resOk", resourceCulture);
            }
        }
        
        internal static string resOn {
            get {
                return ResourceManager.GetString("resOn", resourceCulture);
            }
        }
        
        internal static string resOpen {
            get {
                return ResourceManager.GetString("resOpen", resourceCulture);
            }
        }
        
        internal static string resOperatingBeep {
            get {
                return ResourceManager.GetString("resOperatingBeep", resourceCulture);
            }
        }
        
        internal static string resOptions {
            get {
                return ResourceManager.GetString("resOptions", resourceCulture);
            }
        }
        
        internal static string resOptionUnavailable {
            get {
                return ResourceManager.GetString("resOptionUnavailable", resourceCulture);
            }
        }
        
        internal static string resOptionUnavailableWithDevice {
            get {
                return ResourceManager.GetString("resOptionUnavailableWithDevice", resourceCulture);
            }
        }
        
        internal static string resOtherOptions {
            get {
                return ResourceManager.GetString("resOtherOptions", resourceCulture);
            }
        }
        
        internal static string resPageOf {
            get {
                return ResourceManager.GetString("resPageOf", resourceCulture);
            }
        }
        
        internal static string resPageSetup {
            get {
                return ResourceManager.GetString("resPageSetup", resourceCulture);
            }
        }
        
        internal static string resParameterMissing {
            get {
                return ResourceManager.GetString("resParameterMissing", resourceCulture);
            }
        }
        
        internal static string resParameters {
            get {
                return ResourceManager.GetString("resParameters", resourceCulture);
            }
        }
        
        internal static string resPartNumber {
            get {
                return ResourceManager.GetString("resPartNumber", resourceCulture);
            }
        }
        
        internal static string resPass {
            get {
                return ResourceManager.GetString("resPass", resourceCulture);
            }
        }
        
        internal static string resPassword {
            get {
                return ResourceManager.GetString("resPassword", resourceCulture);
            }
        }
        
        internal static string resPasswordPrompt {
            get {
                return ResourceManager.GetString("resPasswordPrompt", resourceCulture);
            }
        }
        
        internal static string resPaste {
            get {
                return ResourceManager.GetString("resPaste", resourceCulture);
            }
        }
        
        internal static string resPctCH4 {
            get {
                return ResourceManager.GetString("resPctCH4", resourceCulture);
            }
        }
        
        internal static string resPctLEL {
            get {
                return ResourceManager.GetString("resPctLEL", resourceCulture);
            }
        }
        
        internal static string resPeak {
            get {
                return ResourceManager.GetString("resPeak", resourceCulture);
            }
        }
        
        internal static string resPeakReadings {
            get {
                return ResourceManager.GetString("resPeakReadings", resourceCulture);
            }
        }
        
        internal static string resPereviousPage {
            get {
                return ResourceManager.GetString("resPereviousPage", resourceCulture);
            }
        }
        
        internal static string resPeriodic {
            get {
                return ResourceManager.GetString("resPeriodic", resourceCulture);
            }
        }
        
        internal static string resPeriodicDataUnavailable {
            get {
                return ResourceManager.GetString("resPeriodicDataUnavailable", resourceCulture);
            }
        }
        
        internal static string resPeriodicEnable {
            get {
                return ResourceManager.GetString("resPeriodicEnable", resourceCulture);
            }
        }
        
        internal static string resPeriodicLog {
            get {
                return ResourceManager.GetString("resPeriodicLog", resourceCulture);
            }
        }
        
        internal static string resPeriodicReportLabel {
            get {
                return ResourceManager.GetString("resPeriodicReportLabel", resourceCulture);
            }
        }
        
        internal static string resPowerSupplyFail {
            get {
                return ResourceManager.GetString("resPowerSupplyFail", resourceCulture);
            }
        }
        
        internal static string resPreferences {
            get {
                return ResourceManager.GetString("resPreferences", resourceCulture);
            }
        }
        
        internal static string resPressStart {
            get {
                return ResourceManager.GetString("resPressStart", resourceCulture);
            }
        }
        
        internal static string resPressure {
            get {
                return ResourceManager.GetString("resPressure", resourceCulture);
            }
        }
        
        internal static string resPrint {
            get {
                return ResourceManager.GetString("resPrint", resourceCulture);
            }
        }
        
        internal static string resPrintLayout {
            get {
                return ResourceManager.GetString("resPrintLayout", resourceCulture);
            }
        }
        
        internal static string resProcessingStopped {
            get {
                return ResourceManager.GetString("resProcessingStopped", resourceCulture);
            }
        }
        
        internal static string resProperties {
            get {
                return ResourceManager.GetString("resProperties", resourceCulture);
            }
        }
        
        internal static string resProtectedSettings {
            get {
                return ResourceManager.GetString("resProtectedSettings", resourceCulture);
            }
        }
        
        internal static string resPulseTest {
            get {
                return ResourceManager.GetString("resPulseTest", resourceCulture);
            }
        }
        
        internal static string resPump {
            get {
                return ResourceManager.GetString("resPump", resourceCulture);
            }
        }
        
        internal static string resQuickHelp {
            get {
                return ResourceManager.GetString("resQuickHelp", resourceCulture);
            }
        }
        
        internal static string resReadDefaults {
            get {
                return ResourceManager.GetString("resReadDefaults", resourceCulture);
            }
        }
        
        internal static string resRealtime {
            get {
                return ResourceManager.GetString("resRealtime", resourceCulture);
            }
        }
        
        internal static string resRefresh {
            get {
                return ResourceManager.GetString("resRefresh", resourceCulture);
            }
        }
        
        internal static string resRemoval {
            get {
                return ResourceManager.GetString("resRemoval", resourceCulture);
            }
        }
        
        internal static string resReport {
            get {
                return ResourceManager.GetString("resReport", resourceCulture);
            }
        }
        
        internal static string resReportProcessing {
            get {
                return ResourceManager.GetString("resReportProcessing", resourceCulture);
            }
        }
        
        internal static string resReports {
            get {
                return ResourceManager.GetString("resReports", resourceCulture);
            }
        }
        
        internal static string resReportText {
            get {
                return ResourceManager.GetString("resReportText", resourceCulture);
            }
        }
        
        internal static string resReset {
            get {
                return ResourceManager.GetString("resReset", resourceCulture);
            }
        }
        
        internal static string resRestartNotification {
            get {
                return ResourceManager.GetString("resRestartNotification", resourceCulture);
            }
        }
        
        internal static string resRTChartTitle {
            get {
                return ResourceManager.GetString("resRTChartTitle", resourceCulture);
            }
        }
        
        internal static string resRTTabTitle {
            get {
                return ResourceManager.GetString("resRTTabTitle", resourceCulture);
            }
        }
        
        internal static string resSave {
            get {
                return ResourceManager.GetString("resSave", resourceCulture);
            }
        }
        
        internal static string resSaveCustom {
            get {
                return ResourceManager.GetString("resSaveCustom", resourceCulture);
            }
        }
        
        internal static string resSaveFile {
            get {
                return ResourceManager.GetString("resSaveFile", resourceCulture);
            }
        }
        
        internal static string resSaveSession {
            get {
                return ResourceManager.GetString("resSaveSession", resourceCulture);
            }
        }
        
        internal static string resScale {
            get {
                return ResourceManager.GetString("resScale", resourceCulture);
            }
        }
        
        internal static string resSearch {
            get {
                return ResourceManager.GetString("resSearch", resourceCulture);
            }
        }
        
        internal static string resSelectAll {
            get {
                return ResourceManager.GetString("resSelectAll", resourceCulture);
            }
        }
        
        internal static string resSelectAValue {
            get {
                return ResourceManager.GetString("resSelectAValue", resourceCulture);
            }
        }
        
        internal static string resSelectPassword {
            get {
                return ResourceManager.GetString("resSelectPassword", resourceCulture);
            }
        }
        
        internal static string resSelectSerialNumber {
            get {
                return ResourceManager.GetString("resSelectSerialNumber", resourceCulture);
            }
        }
        
        internal static string resSensor {
            get {
                return ResourceManager.GetString("resSensor", resourceCulture);
            }
        }
        
        internal static string resSensorChange {
            get {
                return ResourceManager.GetString("resSensorChange", resourceCulture);
            }
        }
        
        internal static string resSensorLifeWarning {
            get {
                return ResourceManager.GetString("resSensorLifeWarning", resourceCulture);
            }
        }
        
        internal static string resSensorOverrange {
            get {
                return ResourceManager.GetString("resSensorOverrange", resourceCulture);
            }
        }
        
        internal static string resSensorTitle {
            get {
                return ResourceManager.GetString("resSensorTitle", resourceCulture);
            }
        }
        
        internal static string resSensorUnderrange {
            get {
                return ResourceManager.GetString("resSensorUnderrange", resourceCulture);
            }
        }
        
        internal static string resSerial {
            get {
                return ResourceManager.GetString("resSerial", resourceCulture);
            }
        }
        
        internal static string resSerialAdapter {
            get {
                return ResourceManager.GetString("resSerialAdapter", resourceCulture);
            }
        }
        
        internal static string resSerialSetNotifier {
            get {
                return ResourceManager.GetString("resSerialSetNotifier", resourceCulture);
            }
        }
        
        internal static string resSession {
            get {
                return ResourceManager.GetString("resSession", resourceCulture);
            }
        }
        
        internal static string resSessionLog {
            get {
                return ResourceManager.GetString("resSessionLog", resourceCulture);
            }
        }
        
        internal static string resSessionReport {
            get {
                return ResourceManager.GetString("resSessionReport", resourceCulture);
            }
        }
        
        internal static string resSetup {
            get {
                return ResourceManager.GetString("resSetup", resourceCulture);
            }
        }
        
        internal static string resSetupWiz {
            get {
                return ResourceManager.GetString("resSetupWiz", resourceCulture);
            }
        }
        
        internal static string resSetUserPassNotifier {
            get {
                return ResourceManager.GetString("resSetUserPassNotifier", resourceCulture);
            }
        }
        
        internal static string resShowAtStart {
            get {
                return ResourceManager.GetString("resShowAtStart", resourceCulture);
            }
        }
        
        internal static string resShowPeakPage {
            get {
                return ResourceManager.GetString("resShowPeakPage", resourceCulture);
            }
        }
        
        internal static string resShowReportAutomatically {
            get {
                return ResourceManager.GetString("resShowReportAutomatically", resourceCulture);
            }
        }
        
        internal static string resShowStelPage {
            get {
                return ResourceManager.GetString("resShowStelPage", resourceCulture);
            }
        }
        
        internal static string resShowTwaPage {
            get {
                return ResourceManager.GetString("resShowTwaPage", resourceCulture);
            }
        }
        
        internal static string resShutdown {
            get {
                return ResourceManager.GetString("resShutdown", resourceCulture);
            }
        }
        
        internal static string resSiriusRF {
            get {
                return ResourceManager.GetString("resSiriusRF", resourceCulture);
            }
        }
        
        internal static string resSite {
            get {
                return ResourceManager.GetString("resSite", resourceCulture);
            }
        }
        
        internal static string resSiteLabel {
            get {
                return ResourceManager.GetString("resSiteLabel", resourceCulture);
            }
        }
        
        internal static string resSS {
            get {
                return ResourceManager.GetString("resSS", resourceCulture);
            }
        }
        
        internal static string resStandardUnimplementedException {
            get {
                return ResourceManager.GetString("resStandardUnimplementedException", resourceCulture);
            }
        }
        
        internal static string resStart {
            get {
                return ResourceManager.GetString("resStart", resourceCulture);
            }
        }
        
        internal static string resStartPage {
            get {
                return ResourceManager.GetString("resStartPage", resourceCulture);
            }
        }
        
        internal static string resStatus {
            get {
                return ResourceManager.GetString("resStatus", resourceCulture);
            }
        }
        
        internal static string resSTEL {
            get {
                return ResourceManager.GetString("resSTEL", resourceCulture);
            }
        }
        
        internal static string resStop {
            get {
                return ResourceManager.GetString("resStop", resourceCulture);
            }
        }
        
        internal static string resString {
            get {
                return ResourceManager.GetString("resString", resourceCulture);
            }
        }
        
        internal static string resSuccessfulConnect {
            get {
                return ResourceManager.GetString("resSuccessfulConnect", resourceCulture);
            }
        }
        
        internal static string resSynchOnConnect {
            get {
                return ResourceManager.GetString("resSynchOnConnect", resourceCulture);
            }
        }
        
        internal static string resSynchTime {
            get {
                return ResourceManager.GetString("resSynchTime", resourceCulture);
            }
        }
        
        internal static string resTag {
            get {
                return ResourceManager.GetString("resTag", resourceCulture);
            }
        }
        
        internal static string resTemperature {
            get {
                return ResourceManager.GetString("resTemperature", resourceCulture);
            }
        }
        
        internal static string resTest {
            get {
                return ResourceManager.GetString("resTest", resourceCulture);
            }
        }
        
        internal static string resTestSettings {
            get {
                return ResourceManager.GetString("resTestSettings", resourceCulture);
            }
        }
        
        internal static string resTextNotFound {
            get {
                return ResourceManager.GetString("resTextNotFound", resourceCulture);
            }
        }
        
        internal static string resTime {
            get {
                return ResourceManager.GetString("resTime", resourceCulture);
            }
        }
        
        internal static string resTimestamp {
            get {
                return ResourceManager.GetString("resTimestamp", resourceCulture);
            }
        }
        
        internal static string resToolbar {
            get {
                return ResourceManager.GetString("resToolbar", resourceCulture);
            }
        }
        
        internal static string resTotalPages {
            get {
                return ResourceManager.GetString("resTotalPages", resourceCulture);
            }
        }
        
        internal static string resTraceTool {
            get {
                return ResourceManager.GetString("resTraceTool", resourceCulture);
            }
        }
        
        internal static string resTrueValue {
            get {
                return ResourceManager.GetString("resTrueValue", resourceCulture);
            }
        }
        
        internal static string resTWA {
            get {
                return ResourceManager.GetString("resTWA", resourceCulture);
            }
        }
        
        internal static string resType {
            get {
                return ResourceManager.GetString("resType", resourceCulture);
            }
        }
        
        internal static string resUnavailable {
            get {
                return ResourceManager.GetString("resUnavailable", resourceCulture);
            }
        }
        
        internal static string resUnit {
            get {
                return ResourceManager.GetString("resUnit", resourceCulture);
            }
        }
        
        internal static string resUnrecorded {
            get {
                return ResourceManager.GetString("resUnrecorded", resourceCulture);
            }
        }
        
        internal static string resUnspecified {
            get {
                return ResourceManager.GetString("resUnspecified", resourceCulture);
            }
        }
        
        internal static string resUpdate {
            get {
                return ResourceManager.GetString("resUpdate", resourceCulture);
            }
        }
        
        internal static string resUpdateFailure {
            get {
                return ResourceManager.GetString("resUpdateFailure", resourceCulture);
            }
        }
        
        internal static string resUpdateSensor {
            get {
                return ResourceManager.GetString("resUpdateSensor", resourceCulture);
            }
        }
        
        internal static string resUpdateSuccess {
            get {
                return ResourceManager.GetString("resUpdateSuccess", resourceCulture);
            }
        }
        
        internal static string resUSBAdapter {
            get {
                return ResourceManager.GetString("resUSBAdapter", resourceCulture);
            }
        }
        
        internal static string resUsbConnectFailure {
            get {
                return ResourceManager.GetString("resUsbConnectFailure", resourceCulture);
            }
        }
        
        internal static string resUsbConnectNotifier {
            get {
                return ResourceManager.GetString("resUsbConnectNotifier", resourceCulture);
            }
        }
        
        internal static string resUsbConnectSuccess {
            get {
                return ResourceManager.GetString("resUsbConnectSuccess", resourceCulture);
            }
        }
        
        internal static string resUserNamePrompt {
            get {
                return ResourceManager.GetString("resUserNamePrompt", resourceCulture);
            }
        }
        
        internal static string resValue {
            get {
                return ResourceManager.GetString("resValue", resourceCulture);
            }
        }
        
        internal static string resVersion {
            get {
                return ResourceManager.GetString("resVersion", resourceCulture);
            }
        }
        
        internal static string resVibrate {
            get {
                return ResourceManager.GetString("resVibrate", resourceCulture);
            }
        }
        
        internal static string resVibratingAlarm {
            get {
                return ResourceManager.GetString("resVibratingAlarm", resourceCulture);
            }
        }
        
        internal static string resView {
            get {
                return ResourceManager.GetString("resView", resourceCulture);
            }
        }
        
        internal static string resViewReport {
            get {
                return ResourceManager.GetString("resViewReport", resourceCulture);
            }
        }
        
        internal static string resVisualAlarm {
            get {
                return ResourceManager.GetString("resVisualAlarm", resourceCulture);
            }
        }
        
        internal static string resWarning {
            get {
                return ResourceManager.GetString("resWarning", resourceCulture);
            }
        }
        
        internal static string resWrongSensorPosition {
            get {
                return ResourceManager.GetString("resWrongSensorPosition", resourceCulture);
            }
        }
        
        internal static string resXOutOfYRecords {
            get {
                return ResourceManager.GetString("resXOutOfYRecords", resourceCulture);
            }
        }
        
        internal static string resYes {
            get {
                return ResourceManager.GetString("resYes", resourceCulture);
            }
        }
        
        internal static string resYesDriver {
            get {
                return ResourceManager.GetString("resYesDriver", resourceCulture);
            }
        }
        
        internal static string resZoom {
            get {
                return ResourceManager.GetString("resZoom", resourceCulture);
            }
        }
        
        internal static string resZoomPageWidth {
            get {
                return ResourceManager.GetString("resZoomPageWidth", resourceCulture);
            }
        }
        
        internal static string resZoomWholePage {
            get {
                return ResourceManager.GetString("resZoomWholePage", resourceCulture);
            }
        }
        
        internal static string Smart {
            get {
                return ResourceManager.GetString("Smart", resourceCulture);
            }
        }
        
        internal static string START_PAGE_CONTENT {
            get {
                return ResourceManager.GetString("START_PAGE_CONTENT", resourceCulture);
            }
        }
        
        internal static string STEL {
            get {
                return ResourceManager.GetString("STEL", resourceCulture);
            }
        }
        
        internal static string Toxic {
            get {
                return ResourceManager.GetString("Toxic", resourceCulture);
            }
        }
        
        internal static string TWA {
            get {
                return ResourceManager.GetString("TWA", resourceCulture);
            }
        }
        
        internal static string UI_CHART_FONT {
            get {
                return ResourceManager.GetString("UI_CHART_FONT", resourceCulture);
            }
        }
        
        internal static string UI_DEFAULT_FONT {
            get {
                return ResourceManager.GetString("UI_DEFAULT_FONT", resourceCulture);
            }
        }
        
        internal static string UI_DEFAULT_JAPANESE_FONT {
            get {
                return ResourceManager.GetString("UI_DEFAULT_JAPANESE_FONT", resourceCulture);
            }
        }
        
        internal static string UPDATE_SERVER_UNAVAILABLE {
            get {
                return ResourceManager.GetString("UPDATE_SERVER_UNAVAILABLE", resourceCulture);
            }
        }
        
        internal static string UPDATE_UNAVAILABLE {
            get {
                return ResourceManager.GetString("UPDATE_UNAVAILABLE", resourceCulture);
            }
        }
    }
}
