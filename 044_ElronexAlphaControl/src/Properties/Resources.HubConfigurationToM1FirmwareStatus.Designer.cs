namespace Elronex.AlphaControl.Properties {
    internal partial class Resources {

        internal static string HubConfigurationAcceptUnregisterPerformNow {
            get {
                return ResourceManager.GetString("HubConfigurationAcceptUnregisterPerformNow", resourceCulture);
            }
        }
        
        internal static string HubConfigWifiKeyHeader {
            get {
                return ResourceManager.GetString("HubConfigWifiKeyHeader", resourceCulture);
            }
        }

        internal static string HubConfigWifiKeyWatermark {
            get {
                return ResourceManager.GetString("HubConfigWifiKeyWatermark", resourceCulture);
            }
        }

        internal static string HubConfigWifiKeyWatermarkUnchanged {
            get {
                return ResourceManager.GetString("HubConfigWifiKeyWatermarkUnchanged", resourceCulture);
            }
        }

        internal static string HubConfigWifiModeHeader {
            get {
                return ResourceManager.GetString("HubConfigWifiModeHeader", resourceCulture);
            }
        }

        internal static string HubConfigWirelessAccessPointHeader {
            get {
                return ResourceManager.GetString("HubConfigWirelessAccessPointHeader", resourceCulture);
            }
        }

        internal static string HubConfigWriteToHubButton {
            get {
                return ResourceManager.GetString("HubConfigWriteToHubButton", resourceCulture);
            }
        }
        
        internal static string HubFirmwareUpdateAbortButtonText {
            get {
                return ResourceManager.GetString("HubFirmwareUpdateAbortButtonText", resourceCulture);
            }
        }
        
        internal static string HubFirmwareUpdateAvailable {
            get {
                return ResourceManager.GetString("HubFirmwareUpdateAvailable", resourceCulture);
            }
        }
        
        internal static string HubFirmwareUpdateCheckButtonText {
            get {
                return ResourceManager.GetString("HubFirmwareUpdateCheckButtonText", resourceCulture);
            }
        }
        
        internal static string HubFirmwareUpdateDownloadButtonText {
            get {
                return ResourceManager.GetString("HubFirmwareUpdateDownloadButtonText", resourceCulture);
            }
        }
        
        internal static string HubFirmwareUpdateDownloaded {
            get {
                return ResourceManager.GetString("HubFirmwareUpdateDownloaded", resourceCulture);
            }
        }
        
        internal static string HubFirmwareUpdateDownloading {
            get {
                return ResourceManager.GetString("HubFirmwareUpdateDownloading", resourceCulture);
            }
        }
        
        internal static string HubFirmwareUpdateInstallButtonText {
            get {
                return ResourceManager.GetString("HubFirmwareUpdateInstallButtonText", resourceCulture);
            }
        }
        
        internal static string HubFirmwareUpdateInstalling {
            get {
                return ResourceManager.GetString("HubFirmwareUpdateInstalling", resourceCulture);
            }
        }
        
        internal static string HudDisplayModeType_HUD_MODE_AUTO_REFRESH {
            get {
                return ResourceManager.GetString("HudDisplayModeType_HUD_MODE_AUTO_REFRESH", resourceCulture);
            }
        }
        
        internal static string HudDisplayModeType_HUD_MODE_CONTINUOUS {
            get {
                return ResourceManager.GetString("HudDisplayModeType_HUD_MODE_CONTINUOUS", resourceCulture);
            }
        }
        
        internal static string HudDisplayModeType_HUD_MODE_INTERMITTANT_MEDIUM_BLINK {
            get {
                return ResourceManager.GetString("HudDisplayModeType_HUD_MODE_INTERMITTANT_MEDIUM_BLINK", resourceCulture);
            }
        }
        
        internal static string HudDisplayModeType_HUD_MODE_INTERMITTENT {
            get {
                return ResourceManager.GetString("HudDisplayModeType_HUD_MODE_INTERMITTENT", resourceCulture);
            }
        }
        
        internal static string HudDisplayModeType_HUD_MODE_OSCILLATE {
            get {
                return ResourceManager.GetString("HudDisplayModeType_HUD_MODE_OSCILLATE", resourceCulture);
            }
        }

        internal static string ImageDialogText {
            get {
                return ResourceManager.GetString("ImageDialogText", resourceCulture);
            }
        }

        internal static string ImageDialogTitle {
            get {
                return ResourceManager.GetString("ImageDialogTitle", resourceCulture);
            }
        }
        
        internal static string Incident {
            get {
                return ResourceManager.GetString("Incident", resourceCulture);
            }
        }
        
        internal static string IncidentLog_CpsMode {
            get {
                return ResourceManager.GetString("IncidentLog_CpsMode", resourceCulture);
            }
        }
        
        internal static string IncidentLog_CpsMode_Disabled {
            get {
                return ResourceManager.GetString("IncidentLog_CpsMode_Disabled", resourceCulture);
            }
        }
        
        internal static string IncidentLog_CpsMode_Enabled {
            get {
                return ResourceManager.GetString("IncidentLog_CpsMode_Enabled", resourceCulture);
            }
        }
        
        internal static string IncidentLog_EndDate {
            get {
                return ResourceManager.GetString("IncidentLog_EndDate", resourceCulture);
            }
        }
        
        internal static string IncidentLog_ShortCheck {
            get {
                return ResourceManager.GetString("IncidentLog_ShortCheck", resourceCulture);
            }
        }
        
        internal static string IncidentLog_ShortCheckCanceled {
            get {
                return ResourceManager.GetString("IncidentLog_ShortCheckCanceled", resourceCulture);
            }
        }
        
        internal static string IncidentLog_ShortCheckFailed {
            get {
                return ResourceManager.GetString("IncidentLog_ShortCheckFailed", resourceCulture);
            }
        }
        
        internal static string IncidentLog_ShortCheckResult_Canceled {
            get {
                return ResourceManager.GetString("IncidentLog_ShortCheckResult_Canceled", resourceCulture);
            }
        }
        
        internal static string IncidentLog_ShortCheckResult_Fail {
            get {
                return ResourceManager.GetString("IncidentLog_ShortCheckResult_Fail", resourceCulture);
            }
        }
        
        internal static string IncidentLog_ShortCheckResult_Pass {
            get {
                return ResourceManager.GetString("IncidentLog_ShortCheckResult_Pass", resourceCulture);
            }
        }
        
        internal static string IncidentLog_ShortCheckResult_Unset {
            get {
                return ResourceManager.GetString("IncidentLog_ShortCheckResult_Unset", resourceCulture);
            }
        }
        
        internal static string IncidentLog_ShortCheckStarted {
            get {
                return ResourceManager.GetString("IncidentLog_ShortCheckStarted", resourceCulture);
            }
        }
        
        internal static string IncidentLog_ShortCheckSuccessful {
            get {
                return ResourceManager.GetString("IncidentLog_ShortCheckSuccessful", resourceCulture);
            }
        }
        
        internal static string IncidentLog_StartDate {
            get {
                return ResourceManager.GetString("IncidentLog_StartDate", resourceCulture);
            }
        }
        
        internal static string IncidentLog_TagTeam {
            get {
                return ResourceManager.GetString("IncidentLog_TagTeam", resourceCulture);
            }
        }
        
        internal static string IncidentLog_TagUser {
            get {
                return ResourceManager.GetString("IncidentLog_TagUser", resourceCulture);
            }
        }
        
        internal static string IncidentShortCheckDuration15Sec {
            get {
                return ResourceManager.GetString("IncidentShortCheckDuration15Sec", resourceCulture);
            }
        }
        
        internal static string IncidentShortCheckDuration30Sec {
            get {
                return ResourceManager.GetString("IncidentShortCheckDuration30Sec", resourceCulture);
            }
        }
        
        internal static string IncidentShortCheckDuration45Sec {
            get {
                return ResourceManager.GetString("IncidentShortCheckDuration45Sec", resourceCulture);
            }
        }
        
        internal static string IncidentShortCheckDuration60Sec {
            get {
                return ResourceManager.GetString("IncidentShortCheckDuration60Sec", resourceCulture);
            }
        }
        
        internal static string InvalidDateFormat {
            get {
                return ResourceManager.GetString("InvalidDateFormat", resourceCulture);
            }
        }
        
        internal static string InvalidTimeFormat {
            get {
                return ResourceManager.GetString("InvalidTimeFormat", resourceCulture);
            }
        }
        
        internal static string LabelChooseFile {
            get {
                return ResourceManager.GetString("LabelChooseFile", resourceCulture);
            }
        }
        
        internal static string LabelDisplayTagMode {
            get {
                return ResourceManager.GetString("LabelDisplayTagMode", resourceCulture);
            }
        }
        
        internal static string LabelFirstname {
            get {
                return ResourceManager.GetString("LabelFirstname", resourceCulture);
            }
        }

        internal static string LabelLanguage {
            get {
                return ResourceManager.GetString("LabelLanguage", resourceCulture);
            }
        }
        
        internal static string LabelLastname {
            get {
                return ResourceManager.GetString("LabelLastname", resourceCulture);
            }
        }
        
        internal static string LabelPassword {
            get {
                return ResourceManager.GetString("LabelPassword", resourceCulture);
            }
        }
        
        internal static string LabelProfilePicture {
            get {
                return ResourceManager.GetString("LabelProfilePicture", resourceCulture);
            }
        }
        
        internal static string LabelUsername {
            get {
                return ResourceManager.GetString("LabelUsername", resourceCulture);
            }
        }
        
        internal static string LabelWriteTagMode {
            get {
                return ResourceManager.GetString("LabelWriteTagMode", resourceCulture);
            }
        }
        
        internal static string LicensesHeadline {
            get {
                return ResourceManager.GetString("LicensesHeadline", resourceCulture);
            }
        }
        
        internal static string LicenseTypeAlphaLink {
            get {
                return ResourceManager.GetString("LicenseTypeAlphaLink", resourceCulture);
            }
        }
        
        internal static string LicenseTypeBasic {
            get {
                return ResourceManager.GetString("LicenseTypeBasic", resourceCulture);
            }
        }
        
        internal static string LicenseTypePlus {
            get {
                return ResourceManager.GetString("LicenseTypePlus", resourceCulture);
            }
        }
        
        internal static string LicensingDeprecatedProductVersion {
            get {
                return ResourceManager.GetString("LicensingDeprecatedProductVersion", resourceCulture);
            }
        }
        
        internal static string LicensingEvaluationDayLeft {
            get {
                return ResourceManager.GetString("LicensingEvaluationDayLeft", resourceCulture);
            }
        }
        
        internal static string LicensingEvaluationDaysLeft {
            get {
                return ResourceManager.GetString("LicensingEvaluationDaysLeft", resourceCulture);
            }
        }
        
        internal static string LicensingEvaluationExpired {
            get {
                return ResourceManager.GetString("LicensingEvaluationExpired", resourceCulture);
            }
        }

        internal static string LicensingEvaluationText {
            get {
                return ResourceManager.GetString("LicensingEvaluationText", resourceCulture);
            }
        }

        internal static string LicensingFailed {
            get {
                return ResourceManager.GetString("LicensingFailed", resourceCulture);
            }
        }
        
        internal static string LicensingInvalidNameKeyCombination {
            get {
                return ResourceManager.GetString("LicensingInvalidNameKeyCombination", resourceCulture);
            }
        }
        
        internal static string LicensingLicenseAlreadyInUse {
            get {
                return ResourceManager.GetString("LicensingLicenseAlreadyInUse", resourceCulture);
            }
        }
        
        internal static string LicensingRunAsAdmin {
            get {
                return ResourceManager.GetString("LicensingRunAsAdmin", resourceCulture);
            }
        }
        
        internal static string LicensingRunAsFailed {
            get {
                return ResourceManager.GetString("LicensingRunAsFailed", resourceCulture);
            }
        }
        
        internal static string LogDownloadFailed {
            get {
                return ResourceManager.GetString("LogDownloadFailed", resourceCulture);
            }
        }
        
        internal static string LogDownloadImportFailed {
            get {
                return ResourceManager.GetString("LogDownloadImportFailed", resourceCulture);
            }
        }
        
        internal static string LogDownloadImportingProgress {
            get {
                return ResourceManager.GetString("LogDownloadImportingProgress", resourceCulture);
            }
        }
        
        internal static string LogDownloadNoNewLogs {
            get {
                return ResourceManager.GetString("LogDownloadNoNewLogs", resourceCulture);
            }
        }
        
        internal static string LogDownloadNumberImported {
            get {
                return ResourceManager.GetString("LogDownloadNumberImported", resourceCulture);
            }
        }
        
        internal static string LogDownloadProgress {
            get {
                return ResourceManager.GetString("LogDownloadProgress", resourceCulture);
            }
        }
        
        internal static string LogExportAllCSV {
            get {
                return ResourceManager.GetString("LogExportAllCSV", resourceCulture);
            }
        }
        
        internal static string LogExportCSV {
            get {
                return ResourceManager.GetString("LogExportCSV", resourceCulture);
            }
        }
        
        internal static string LogExportPDF {
            get {
                return ResourceManager.GetString("LogExportPDF", resourceCulture);
            }
        }

        internal static string LoginChangeUser {
            get {
                return ResourceManager.GetString("LoginChangeUser", resourceCulture);
            }
        }
        
        internal static string LoginFailed {
            get {
                return ResourceManager.GetString("LoginFailed", resourceCulture);
            }
        }
        
        internal static string LoginWatermarkPassword {
            get {
                return ResourceManager.GetString("LoginWatermarkPassword", resourceCulture);
            }
        }
        
        internal static string LoginWatermarkUsername {
            get {
                return ResourceManager.GetString("LoginWatermarkUsername", resourceCulture);
            }
        }
        
        internal static string LogPrint {
            get {
                return ResourceManager.GetString("LogPrint", resourceCulture);
            }
        }
        
        internal static string LogSelectAndStartContent {
            get {
                return ResourceManager.GetString("LogSelectAndStartContent", resourceCulture);
            }
        }
        
        internal static string LogSelectAndStartHead {
            get {
                return ResourceManager.GetString("LogSelectAndStartHead", resourceCulture);
            }
        }
        
        internal static string LogStartDownload {
            get {
                return ResourceManager.GetString("LogStartDownload", resourceCulture);
            }
        }
        
        internal static string LogStartDownloadNoTime {
            get {
                return ResourceManager.GetString("LogStartDownloadNoTime", resourceCulture);
            }
        }
        
        internal static string LowPressureAlarmThresholdType_LOW_ALARM_BAR55 {
            get {
                return ResourceManager.GetString("LowPressureAlarmThresholdType_LOW_ALARM_BAR55", resourceCulture);
            }
        }
        
        internal static string LowPressureAlarmThresholdType_LOW_ALARM_PERCENT25 {
            get {
                return ResourceManager.GetString("LowPressureAlarmThresholdType_LOW_ALARM_PERCENT25", resourceCulture);
            }
        }
        
        internal static string LowPressureAlarmThresholdType_LOW_ALARM_PERCENT33 {
            get {
                return ResourceManager.GetString("LowPressureAlarmThresholdType_LOW_ALARM_PERCENT33", resourceCulture);
            }
        }

        internal static string M1 {
            get {
                return ResourceManager.GetString("M1", resourceCulture);
            }
        }
        
        internal static string M1AdditionalActionsButton {
            get {
                return ResourceManager.GetString("M1AdditionalActionsButton", resourceCulture);
            }
        }

        internal static string M1BluetoothConfiguration {
            get {
                return ResourceManager.GetString("M1BluetoothConfiguration", resourceCulture);
            }
        }
        
        internal static string M1BluetoothConnectionWelcomeMessage {
            get {
                return ResourceManager.GetString("M1BluetoothConnectionWelcomeMessage", resourceCulture);
            }
        }
        
        internal static string M1BluetoothDatalogHeader {
            get {
                return ResourceManager.GetString("M1BluetoothDatalogHeader", resourceCulture);
            }
        }
        
        internal static string M1BluetoothDatalogScanDescription {
            get {
                return ResourceManager.GetString("M1BluetoothDatalogScanDescription", resourceCulture);
            }
        }
        
        internal static string M1BluetoothDownloadLog {
            get {
                return ResourceManager.GetString("M1BluetoothDownloadLog", resourceCulture);
            }
        }
        
        internal static string M1BluetoothFailedToConnectBody {
            get {
                return ResourceManager.GetString("M1BluetoothFailedToConnectBody", resourceCulture);
            }
        }
        
        internal static string M1BluetoothFirmwareScanDescription {
            get {
                return ResourceManager.GetString("M1BluetoothFirmwareScanDescription", resourceCulture);
            }
        }
        
        internal static string M1BluetoothScan {
            get {
                return ResourceManager.GetString("M1BluetoothScan", resourceCulture);
            }
        }
        
        internal static string M1BluetoothScanDescription {
            get {
                return ResourceManager.GetString("M1BluetoothScanDescription", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneConfirmationCheck {
            get {
                return ResourceManager.GetString("M1ConfigCloneConfirmationCheck", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneConfirmationContent {
            get {
                return ResourceManager.GetString("M1ConfigCloneConfirmationContent", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneConfirmationHeader {
            get {
                return ResourceManager.GetString("M1ConfigCloneConfirmationHeader", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneName {
            get {
                return ResourceManager.GetString("M1ConfigCloneName", resourceCulture);
            }
        }
        
        internal static string M1ConfigClonePleaseSelectDevice {
            get {
                return ResourceManager.GetString("M1ConfigClonePleaseSelectDevice", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneStep1Caption {
            get {
                return ResourceManager.GetString("M1ConfigCloneStep1Caption", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneStep1Description {
            get {
                return ResourceManager.GetString("M1ConfigCloneStep1Description", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneStep1Details {
            get {
                return ResourceManager.GetString("M1ConfigCloneStep1Details", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneStep2Caption {
            get {
                return ResourceManager.GetString("M1ConfigCloneStep2Caption", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneStep2Description {
            get {
                return ResourceManager.GetString("M1ConfigCloneStep2Description", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneStep3Caption {
            get {
                return ResourceManager.GetString("M1ConfigCloneStep3Caption", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneStep3Description {
            get {
                return ResourceManager.GetString("M1ConfigCloneStep3Description", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneStep4Caption {
            get {
                return ResourceManager.GetString("M1ConfigCloneStep4Caption", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneStep4Description {
            get {
                return ResourceManager.GetString("M1ConfigCloneStep4Description", resourceCulture);
            }
        }
        
        internal static string M1ConfigCloneStep4Details {
            get {
                return ResourceManager.GetString("M1ConfigCloneStep4Details", resourceCulture);
            }
        }

        internal static string M1ConfigCreate {
            get {
                return ResourceManager.GetString("M1ConfigCreate", resourceCulture);
            }
        }

        internal static string M1ConfigCreateDescription {
            get {
                return ResourceManager.GetString("M1ConfigCreateDescription", resourceCulture);
            }
        }
        
        internal static string M1ConfigCreateNew {
            get {
                return ResourceManager.GetString("M1ConfigCreateNew", resourceCulture);
            }
        }
        
        internal static string M1ConfigCylinderSizeLabel {
            get {
                return ResourceManager.GetString("M1ConfigCylinderSizeLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigDeactivateFullAlarmLabel {
            get {
                return ResourceManager.GetString("M1ConfigDeactivateFullAlarmLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigDeleteTagAfter24hLabel {
            get {
                return ResourceManager.GetString("M1ConfigDeleteTagAfter24hLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigDisplaySectionLabel {
            get {
                return ResourceManager.GetString("M1ConfigDisplaySectionLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigDisplayTimeout10s {
            get {
                return ResourceManager.GetString("M1ConfigDisplayTimeout10s", resourceCulture);
            }
        }
        
        internal static string M1ConfigDisplayTimeout15s {
            get {
                return ResourceManager.GetString("M1ConfigDisplayTimeout15s", resourceCulture);
            }
        }
        
        internal static string M1ConfigDisplayTimeout5s {
            get {
                return ResourceManager.GetString("M1ConfigDisplayTimeout5s", resourceCulture);
            }
        }
        
        internal static string M1ConfigDisplayTimeoutAlwaysOn {
            get {
                return ResourceManager.GetString("M1ConfigDisplayTimeoutAlwaysOn", resourceCulture);
            }
        }
        
        internal static string M1ConfigDisplayTimeoutLabel {
            get {
                return ResourceManager.GetString("M1ConfigDisplayTimeoutLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigDisplayUnitLabel {
            get {
                return ResourceManager.GetString("M1ConfigDisplayUnitLabel", resourceCulture);
            }
        }

        internal static string M1ConfigEdit {
            get {
                return ResourceManager.GetString("M1ConfigEdit", resourceCulture);
            }
        }
        
        internal static string M1ConfigGeneralSectionLabel {
            get {
                return ResourceManager.GetString("M1ConfigGeneralSectionLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigLrrConnectivityWarningsLabel {
            get {
                return ResourceManager.GetString("M1ConfigLrrConnectivityWarningsLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigMotionDetectionAlarmSectionLabel {
            get {
                return ResourceManager.GetString("M1ConfigMotionDetectionAlarmSectionLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigMotionDetectionFullAlarmThresholdLabel {
            get {
                return ResourceManager.GetString("M1ConfigMotionDetectionFullAlarmThresholdLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigMotionDetectionPreAlarmThresholdLabel {
            get {
                return ResourceManager.GetString("M1ConfigMotionDetectionPreAlarmThresholdLabel", resourceCulture);
            }
        }

        internal static string M1ConfigName {
            get {
                return ResourceManager.GetString("M1ConfigName", resourceCulture);
            }
        }
        
        internal static string M1ConfigOffHeader {
            get {
                return ResourceManager.GetString("M1ConfigOffHeader", resourceCulture);
            }
        }
        
        internal static string M1ConfigOnHeader {
            get {
                return ResourceManager.GetString("M1ConfigOnHeader", resourceCulture);
            }
        }
        
        internal static string M1ConfigOverhaulAlarmLabel {
            get {
                return ResourceManager.GetString("M1ConfigOverhaulAlarmLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigPressureAlarmThresholdLabel {
            get {
                return ResourceManager.GetString("M1ConfigPressureAlarmThresholdLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigPressureLedAlarmThresholdLabel {
            get {
                return ResourceManager.GetString("M1ConfigPressureLedAlarmThresholdLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigPressureLedSectionLabel {
            get {
                return ResourceManager.GetString("M1ConfigPressureLedSectionLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigPressureLedWarningThresholdLabel {
            get {
                return ResourceManager.GetString("M1ConfigPressureLedWarningThresholdLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigPressureSoundWarningFirstLabel {
            get {
                return ResourceManager.GetString("M1ConfigPressureSoundWarningFirstLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigPressureSoundWarningSecondLabel {
            get {
                return ResourceManager.GetString("M1ConfigPressureSoundWarningSecondLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigPressureSoundWarningsLabel {
            get {
                return ResourceManager.GetString("M1ConfigPressureSoundWarningsLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigRemainingTimeLabel {
            get {
                return ResourceManager.GetString("M1ConfigRemainingTimeLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigStandbyModeLabel {
            get {
                return ResourceManager.GetString("M1ConfigStandbyModeLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigStartScreenLabel {
            get {
                return ResourceManager.GetString("M1ConfigStartScreenLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigTagAccountabilitySectionLabel {
            get {
                return ResourceManager.GetString("M1ConfigTagAccountabilitySectionLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigTightnessCheckActivationPressureLabel {
            get {
                return ResourceManager.GetString("M1ConfigTightnessCheckActivationPressureLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigTightnessCheckActivationTimeLabel {
            get {
                return ResourceManager.GetString("M1ConfigTightnessCheckActivationTimeLabel", resourceCulture);
            }
        }
        
        internal static string M1ConfigTightnessCheckProcedureLabel {
            get {
                return ResourceManager.GetString("M1ConfigTightnessCheckProcedureLabel", resourceCulture);
            }
        }

        internal static string M1ConfigTightnessCheckSectionLabel {
            get {
                return ResourceManager.GetString("M1ConfigTightnessCheckSectionLabel", resourceCulture);
            }
        }

        internal static string M1ConfirmDeleteRecordHeader {
            get {
                return ResourceManager.GetString("M1ConfirmDeleteRecordHeader", resourceCulture);
            }
        }
        
        internal static string M1ConfirmDeleteRecordMessage {
            get {
                return ResourceManager.GetString("M1ConfirmDeleteRecordMessage", resourceCulture);
            }
        }
        
        internal static string M1ConnectedTagWriterDevice {
            get {
                return ResourceManager.GetString("M1ConnectedTagWriterDevice", resourceCulture);
            }
        }
        
        internal static string M1CopyTagDescriptionFinished {
            get {
                return ResourceManager.GetString("M1CopyTagDescriptionFinished", resourceCulture);
            }
        }
        
        internal static string M1CopyTagDescriptionRead {
            get {
                return ResourceManager.GetString("M1CopyTagDescriptionRead", resourceCulture);
            }
        }
        
        internal static string M1CopyTagDescriptionWriteBack {
            get {
                return ResourceManager.GetString("M1CopyTagDescriptionWriteBack", resourceCulture);
            }
        }
        
        internal static string M1CopyTagName {
            get {
                return ResourceManager.GetString("M1CopyTagName", resourceCulture);
            }
        }
        
        internal static string M1CopyTagNameCopyNew {
            get {
                return ResourceManager.GetString("M1CopyTagNameCopyNew", resourceCulture);
            }
        }
        
        internal static string M1CopyTagNameCopyRepeat {
            get {
                return ResourceManager.GetString("M1CopyTagNameCopyRepeat", resourceCulture);
            }
        }
        
        internal static string M1CopyTagNameRead {
            get {
                return ResourceManager.GetString("M1CopyTagNameRead", resourceCulture);
            }
        }
        
        internal static string M1CopyTagNameWriteBack {
            get {
                return ResourceManager.GetString("M1CopyTagNameWriteBack", resourceCulture);
            }
        }
        
        internal static string M1CopyTagStep1ReadIn {
            get {
                return ResourceManager.GetString("M1CopyTagStep1ReadIn", resourceCulture);
            }
        }
        
        internal static string M1CopyTagStep2WriteBack {
            get {
                return ResourceManager.GetString("M1CopyTagStep2WriteBack", resourceCulture);
            }
        }
        
        internal static string M1CopyTagStep3Finished {
            get {
                return ResourceManager.GetString("M1CopyTagStep3Finished", resourceCulture);
            }
        }

        internal static string M1CpsTag {
            get {
                return ResourceManager.GetString("M1CpsTag", resourceCulture);
            }
        }
        
        internal static string M1CpsTagDescription {
            get {
                return ResourceManager.GetString("M1CpsTagDescription", resourceCulture);
            }
        }
        
        internal static string M1CpsTagSoundLevelLabel {
            get {
                return ResourceManager.GetString("M1CpsTagSoundLevelLabel", resourceCulture);
            }
        }
        
        internal static string M1CpsTagUsageDescription {
            get {
                return ResourceManager.GetString("M1CpsTagUsageDescription", resourceCulture);
            }
        }

        internal static string M1EraseTagDescription {
            get {
                return ResourceManager.GetString("M1EraseTagDescription", resourceCulture);
            }
        }
        
        internal static string M1EraseTagName {
            get {
                return ResourceManager.GetString("M1EraseTagName", resourceCulture);
            }
        }
        
        internal static string M1FirmwareButtonTextUpdateApply {
            get {
                return ResourceManager.GetString("M1FirmwareButtonTextUpdateApply", resourceCulture);
            }
        }
        
        internal static string M1FirmwareCheckForUpdate {
            get {
                return ResourceManager.GetString("M1FirmwareCheckForUpdate", resourceCulture);
            }
        }
        
        internal static string M1FirmwareCouldntReachServer {
            get {
                return ResourceManager.GetString("M1FirmwareCouldntReachServer", resourceCulture);
            }
        }
        
        internal static string M1FirmwareFileName {
            get {
                return ResourceManager.GetString("M1FirmwareFileName", resourceCulture);
            }
        }
        
        internal static string M1FirmwareImportFailed {
            get {
                return ResourceManager.GetString("M1FirmwareImportFailed", resourceCulture);
            }
        }
        
        internal static string M1FirmwareImportFileToolTip {
            get {
                return ResourceManager.GetString("M1FirmwareImportFileToolTip", resourceCulture);
            }
        }
        
        internal static string M1FirmwareSelectOtherToolTip {
            get {
                return ResourceManager.GetString("M1FirmwareSelectOtherToolTip", resourceCulture);
            }
        }
        
        internal static string M1FirmwareStatus_AlreadyUpToDate {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_AlreadyUpToDate", resourceCulture);
            }
        }
        
        internal static string M1FirmwareStatus_BadFile {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_BadFile", resourceCulture);
            }
        }
        
        internal static string M1FirmwareStatus_Cancelling {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_Cancelling", resourceCulture);
            }
        }
        
        internal static string M1FirmwareStatus_CompletedSuccessfully {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_CompletedSuccessfully", resourceCulture);
            }
        }
        
        internal static string M1FirmwareStatus_CompletedWithError {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_CompletedWithError", resourceCulture);
            }
        }
        
        internal static string M1FirmwareStatus_CouldNotConnect {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_CouldNotConnect", resourceCulture);
            }
        }
        
        internal static string M1FirmwareStatus_DeviceFailedToRespond {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_DeviceFailedToRespond", resourceCulture);
            }
        }
        
        internal static string M1FirmwareStatus_IncompatibleBootloader {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_IncompatibleBootloader", resourceCulture);
            }
        }
        
        internal static string M1FirmwareStatus_ProgrammingDevices {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_ProgrammingDevices", resourceCulture);
            }
        }
        
        internal static string M1FirmwareStatus_ProgrammingFailed {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_ProgrammingFailed", resourceCulture);
            }
        }
        
        internal static string M1FirmwareStatus_Starting {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_Starting", resourceCulture);
            }
        }
    }
}
