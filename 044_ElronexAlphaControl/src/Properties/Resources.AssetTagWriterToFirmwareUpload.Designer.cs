namespace Elronex.AlphaControl.Properties {
    
    
    internal partial class Resources {
        
        internal static string AssetTagWriterDeviceSelectAvailableDevice {
            get {
                return ResourceManager.GetString("AssetTagWriterDeviceSelectAvailableDevice", resourceCulture);
            }
        }
        
        internal static string AssetTagWriterDeviceSelectNoDevices {
            get {
                return ResourceManager.GetString("AssetTagWriterDeviceSelectNoDevices", resourceCulture);
            }
        }
        
        internal static string BacklightTiltBehaviorType_BACKLIGHT_TILT_ALWAYS {
            get {
                return ResourceManager.GetString("BacklightTiltBehaviorType_BACKLIGHT_TILT_ALWAYS", resourceCulture);
            }
        }
        
        internal static string BacklightTiltBehaviorType_BACKLIGHT_TILT_NEVER {
            get {
                return ResourceManager.GetString("BacklightTiltBehaviorType_BACKLIGHT_TILT_NEVER", resourceCulture);
            }
        }
        
        internal static string BacklightTiltBehaviorType_BACKLIGHT_TILT_TIMEOUT {
            get {
                return ResourceManager.GetString("BacklightTiltBehaviorType_BACKLIGHT_TILT_TIMEOUT", resourceCulture);
            }
        }
        
        internal static string BARSupportedValues__200 {
            get {
                return ResourceManager.GetString("BARSupportedValues__200", resourceCulture);
            }
        }
        
        internal static string BARSupportedValues__300 {
            get {
                return ResourceManager.GetString("BARSupportedValues__300", resourceCulture);
            }
        }
        
        internal static string BaseStationActiveScouts {
            get {
                return ResourceManager.GetString("BaseStationActiveScouts", resourceCulture);
            }
        }
        
        internal static string BaseStationDeviceSelectAvailableDevice {
            get {
                return ResourceManager.GetString("BaseStationDeviceSelectAvailableDevice", resourceCulture);
            }
        }
        
        internal static string BaseStationLostScouts {
            get {
                return ResourceManager.GetString("BaseStationLostScouts", resourceCulture);
            }
        }
        
        internal static string BaseStationPowerPlug {
            get {
                return ResourceManager.GetString("BaseStationPowerPlug", resourceCulture);
            }
        }
        
        internal static string BaseStationsDeviceSelectNoDevices {
            get {
                return ResourceManager.GetString("BaseStationsDeviceSelectNoDevices", resourceCulture);
            }
        }
        
        internal static string BluetoothConnectedModule {
            get {
                return ResourceManager.GetString("BluetoothConnectedModule", resourceCulture);
            }
        }
        
        internal static string BluetoothDeviceScanDescription {
            get {
                return ResourceManager.GetString("BluetoothDeviceScanDescription", resourceCulture);
            }
        }
        
        internal static string BluetoothModuleDisconnected {
            get {
                return ResourceManager.GetString("BluetoothModuleDisconnected", resourceCulture);
            }
        }
        
        internal static string BluetoothNameCreateHint {
            get {
                return ResourceManager.GetString("BluetoothNameCreateHint", resourceCulture);
            }
        }
        
        internal static string BluetoothNameCreateNew {
            get {
                return ResourceManager.GetString("BluetoothNameCreateNew", resourceCulture);
            }
        }
        
        internal static string BluetoothNameError {
            get {
                return ResourceManager.GetString("BluetoothNameError", resourceCulture);
            }
        }
        
        internal static string BluetoothNameLabel {
            get {
                return ResourceManager.GetString("BluetoothNameLabel", resourceCulture);
            }
        }
        
        internal static string BluetoothNoModule {
            get {
                return ResourceManager.GetString("BluetoothNoModule", resourceCulture);
            }
        }
        
        internal static string ButtonBackToMainMenu {
            get {
                return ResourceManager.GetString("ButtonBackToMainMenu", resourceCulture);
            }
        }
        
        internal static string ButtonNext {
            get {
                return ResourceManager.GetString("ButtonNext", resourceCulture);
            }
        }
        
        internal static string ButtonShowA2License {
            get {
                return ResourceManager.GetString("ButtonShowA2License", resourceCulture);
            }
        }
        
        internal static string ButtonShowAllLicenses {
            get {
                return ResourceManager.GetString("ButtonShowAllLicenses", resourceCulture);
            }
        }
        
        internal static string ButtonTextAccept {
            get {
                return ResourceManager.GetString("ButtonTextAccept", resourceCulture);
            }
        }
        
        internal static string ButtonTextCopyToClipboard {
            get {
                return ResourceManager.GetString("ButtonTextCopyToClipboard", resourceCulture);
            }
        }
        
        internal static string CharactersLeft {
            get {
                return ResourceManager.GetString("CharactersLeft", resourceCulture);
            }
        }
        
        internal static string CharactersLeftMultiple {
            get {
                return ResourceManager.GetString("CharactersLeftMultiple", resourceCulture);
            }
        }
        
        internal static string ClearLogAlphaScoutButton {
            get {
                return ResourceManager.GetString("ClearLogAlphaScoutButton", resourceCulture);
            }
        }
        
        internal static string ClearLogAlphaScoutResponse {
            get {
                return ResourceManager.GetString("ClearLogAlphaScoutResponse", resourceCulture);
            }
        }
        
        internal static string CloseApp {
            get {
                return ResourceManager.GetString("CloseApp", resourceCulture);
            }
        }
        
        internal static string CloseAppConfirmDescription {
            get {
                return ResourceManager.GetString("CloseAppConfirmDescription", resourceCulture);
            }
        }
        
        internal static string CloseAppConfirmHeader {
            get {
                return ResourceManager.GetString("CloseAppConfirmHeader", resourceCulture);
            }
        }
        
        internal static string CloudConnectionRegisterFailedAlreadyRegisteredMessageContent {
            get {
                return ResourceManager.GetString("CloudConnectionRegisterFailedAlreadyRegisteredMessageContent", resourceCulture);
            }
        }
        
        internal static string CloudConnectionRegisterFailedExpiredMessageContent {
            get {
                return ResourceManager.GetString("CloudConnectionRegisterFailedExpiredMessageContent", resourceCulture);
            }
        }
        
        internal static string CloudConnectionRegisterFailedGenericMessageContent {
            get {
                return ResourceManager.GetString("CloudConnectionRegisterFailedGenericMessageContent", resourceCulture);
            }
        }
        
        internal static string CloudConnectionRegisterFailedInvalidCredentialsMessageContent {
            get {
                return ResourceManager.GetString("CloudConnectionRegisterFailedInvalidCredentialsMessageContent", resourceCulture);
            }
        }
        
        internal static string CloudConnectionRegisterFailedMessageHeader {
            get {
                return ResourceManager.GetString("CloudConnectionRegisterFailedMessageHeader", resourceCulture);
            }
        }
        
        internal static string CloudConnectionRegisterFailedTimeoutMessageContent {
            get {
                return ResourceManager.GetString("CloudConnectionRegisterFailedTimeoutMessageContent", resourceCulture);
            }
        }
        
        internal static string CloudConnectionRegisterRegisteringMessageContent {
            get {
                return ResourceManager.GetString("CloudConnectionRegisterRegisteringMessageContent", resourceCulture);
            }
        }
        
        internal static string CloudConnectionRegisterRegisteringMessageHeader {
            get {
                return ResourceManager.GetString("CloudConnectionRegisterRegisteringMessageHeader", resourceCulture);
            }
        }
        
        internal static string CloudConnectionRegisterSucceededContent {
            get {
                return ResourceManager.GetString("CloudConnectionRegisterSucceededContent", resourceCulture);
            }
        }
        
        internal static string CloudConnectionRegisterSucceededMessageHeader {
            get {
                return ResourceManager.GetString("CloudConnectionRegisterSucceededMessageHeader", resourceCulture);
            }
        }
        
        internal static string CloudConnectionUnRegisterFailedGenericMessageContent {
            get {
                return ResourceManager.GetString("CloudConnectionUnRegisterFailedGenericMessageContent", resourceCulture);
            }
        }
        
        internal static string CloudConnectionUnRegisterFailedMessageHeader {
            get {
                return ResourceManager.GetString("CloudConnectionUnRegisterFailedMessageHeader", resourceCulture);
            }
        }
        
        internal static string CloudConnectionUnRegisterFailedNotRegisteredMessageContent {
            get {
                return ResourceManager.GetString("CloudConnectionUnRegisterFailedNotRegisteredMessageContent", resourceCulture);
            }
        }
        
        internal static string CloudConnectionUnRegisterFailedTimeoutMessageContent {
            get {
                return ResourceManager.GetString("CloudConnectionUnRegisterFailedTimeoutMessageContent", resourceCulture);
            }
        }
        
        internal static string CloudConnectionUnRegisterRegisteringMessageHeader {
            get {
                return ResourceManager.GetString("CloudConnectionUnRegisterRegisteringMessageHeader", resourceCulture);
            }
        }
        
        internal static string CloudConnectionUnRegisterSucceededContent {
            get {
                return ResourceManager.GetString("CloudConnectionUnRegisterSucceededContent", resourceCulture);
            }
        }
        
        internal static string CloudConnectionUnRegisterSucceededMessageHeader {
            get {
                return ResourceManager.GetString("CloudConnectionUnRegisterSucceededMessageHeader", resourceCulture);
            }
        }
        
        internal static string CloudServiceEditButtonHubConfiguration {
            get {
                return ResourceManager.GetString("CloudServiceEditButtonHubConfiguration", resourceCulture);
            }
        }
        
        internal static string CloudServiceEditButtonRegister {
            get {
                return ResourceManager.GetString("CloudServiceEditButtonRegister", resourceCulture);
            }
        }
        
        internal static string CloudServiceEditButtonRegisterStart {
            get {
                return ResourceManager.GetString("CloudServiceEditButtonRegisterStart", resourceCulture);
            }
        }
        
        internal static string CloudServiceEditButtonUnregister {
            get {
                return ResourceManager.GetString("CloudServiceEditButtonUnregister", resourceCulture);
            }
        }
        
        internal static string CloudServiceEditCode {
            get {
                return ResourceManager.GetString("CloudServiceEditCode", resourceCulture);
            }
        }
        
        internal static string CloudServiceEditCompanyName {
            get {
                return ResourceManager.GetString("CloudServiceEditCompanyName", resourceCulture);
            }
        }
        
        internal static string CloudServiceEditComputerName {
            get {
                return ResourceManager.GetString("CloudServiceEditComputerName", resourceCulture);
            }
        }
        
        internal static string CloudServiceEditName {
            get {
                return ResourceManager.GetString("CloudServiceEditName", resourceCulture);
            }
        }
        
        internal static string CloudServiceEditNotRegistered {
            get {
                return ResourceManager.GetString("CloudServiceEditNotRegistered", resourceCulture);
            }
        }
        
        internal static string CloudServiceEditTitleEdit {
            get {
                return ResourceManager.GetString("CloudServiceEditTitleEdit", resourceCulture);
            }
        }
        
        internal static string CloudServiceEditTitleRegister {
            get {
                return ResourceManager.GetString("CloudServiceEditTitleRegister", resourceCulture);
            }
        }
        
        internal static string CloudServiceEditVersion {
            get {
                return ResourceManager.GetString("CloudServiceEditVersion", resourceCulture);
            }
        }
        
        internal static string CloudServiceSelectAvailableService {
            get {
                return ResourceManager.GetString("CloudServiceSelectAvailableService", resourceCulture);
            }
        }
        
        internal static string CloudServiceSelectNoServices {
            get {
                return ResourceManager.GetString("CloudServiceSelectNoServices", resourceCulture);
            }
        }
        
        internal static string CloudServiceUnregistered {
            get {
                return ResourceManager.GetString("CloudServiceUnregistered", resourceCulture);
            }
        }
        
        internal static string CloudServiceWelcomeMessage {
            get {
                return ResourceManager.GetString("CloudServiceWelcomeMessage", resourceCulture);
            }
        }
        
        internal static string ComputerName {
            get {
                return ResourceManager.GetString("ComputerName", resourceCulture);
            }
        }
        
        internal static string ConfigDescriptionHelperText {
            get {
                return ResourceManager.GetString("ConfigDescriptionHelperText", resourceCulture);
            }
        }
        
        internal static string ConfigDescriptionLabel {
            get {
                return ResourceManager.GetString("ConfigDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string ConfigLongRangeRadioStateDescription {
            get {
                return ResourceManager.GetString("ConfigLongRangeRadioStateDescription", resourceCulture);
            }
        }
        
        internal static string ConfigLongRangeRadioStateLabel {
            get {
                return ResourceManager.GetString("ConfigLongRangeRadioStateLabel", resourceCulture);
            }
        }
        
        internal static string ConfigNameFilterText {
            get {
                return ResourceManager.GetString("ConfigNameFilterText", resourceCulture);
            }
        }
        
        internal static string ConfigNoSavedRecords {
            get {
                return ResourceManager.GetString("ConfigNoSavedRecords", resourceCulture);
            }
        }
        
        internal static string ConfigPreferredBasestationDescription {
            get {
                return ResourceManager.GetString("ConfigPreferredBasestationDescription", resourceCulture);
            }
        }
        
        internal static string ConfigPreferredBasestationLabel {
            get {
                return ResourceManager.GetString("ConfigPreferredBasestationLabel", resourceCulture);
            }
        }
        
        internal static string ConfigSaveFieldsDescription {
            get {
                return ResourceManager.GetString("ConfigSaveFieldsDescription", resourceCulture);
            }
        }
        
        internal static string ConfigTagNameHelperText {
            get {
                return ResourceManager.GetString("ConfigTagNameHelperText", resourceCulture);
            }
        }
        
        internal static string ConfigTagNameLabel {
            get {
                return ResourceManager.GetString("ConfigTagNameLabel", resourceCulture);
            }
        }
        
        internal static string ConnectToDeviceFailedHeader {
            get {
                return ResourceManager.GetString("ConnectToDeviceFailedHeader", resourceCulture);
            }
        }
        
        internal static string CpsModeVolume_Percent10 {
            get {
                return ResourceManager.GetString("CpsModeVolume_Percent10", resourceCulture);
            }
        }
        
        internal static string CpsModeVolume_Percent25 {
            get {
                return ResourceManager.GetString("CpsModeVolume_Percent25", resourceCulture);
            }
        }
        
        internal static string CpsModeVolume_Percent50 {
            get {
                return ResourceManager.GetString("CpsModeVolume_Percent50", resourceCulture);
            }
        }
        
        internal static string CurrentlyNotMonitored {
            get {
                return ResourceManager.GetString("CurrentlyNotMonitored", resourceCulture);
            }
        }
        
        internal static string CylinderSize_one_6_8l {
            get {
                return ResourceManager.GetString("CylinderSize_one_6_8l", resourceCulture);
            }
        }
        
        internal static string CylinderSize_one_6l {
            get {
                return ResourceManager.GetString("CylinderSize_one_6l", resourceCulture);
            }
        }
        
        internal static string CylinderSize_one_9l {
            get {
                return ResourceManager.GetString("CylinderSize_one_9l", resourceCulture);
            }
        }
        
        internal static string CylinderSize_two_4l {
            get {
                return ResourceManager.GetString("CylinderSize_two_4l", resourceCulture);
            }
        }
        
        internal static string CylinderSize_two_6_8l {
            get {
                return ResourceManager.GetString("CylinderSize_two_6_8l", resourceCulture);
            }
        }
        
        internal static string CylinderSize_two_6l {
            get {
                return ResourceManager.GetString("CylinderSize_two_6l", resourceCulture);
            }
        }
        
        internal static string DatalogEventAcousticAlarmIndicationDisabled {
            get {
                return ResourceManager.GetString("DatalogEventAcousticAlarmIndicationDisabled", resourceCulture);
            }
        }
        
        internal static string DatalogEventAltairConnection {
            get {
                return ResourceManager.GetString("DatalogEventAltairConnection", resourceCulture);
            }
        }
        
        internal static string DatalogEventFreeFallAlarm {
            get {
                return ResourceManager.GetString("DatalogEventFreeFallAlarm", resourceCulture);
            }
        }
        
        internal static string DatalogEventOverhaulAlarm {
            get {
                return ResourceManager.GetString("DatalogEventOverhaulAlarm", resourceCulture);
            }
        }
        
        internal static string DatalogEventRemainingPressureBelow35Percent {
            get {
                return ResourceManager.GetString("DatalogEventRemainingPressureBelow35Percent", resourceCulture);
            }
        }
        
        internal static string DatalogEventRemainingPressureBelow50Percent {
            get {
                return ResourceManager.GetString("DatalogEventRemainingPressureBelow50Percent", resourceCulture);
            }
        }
        
        internal static string DatalogEventRemainingPressureBelow75Percent {
            get {
                return ResourceManager.GetString("DatalogEventRemainingPressureBelow75Percent", resourceCulture);
            }
        }
        
        internal static string DatalogEventRemainingPressureOver75Percent {
            get {
                return ResourceManager.GetString("DatalogEventRemainingPressureOver75Percent", resourceCulture);
            }
        }
        
        internal static string DatalogEventRemainingTimeAlarm {
            get {
                return ResourceManager.GetString("DatalogEventRemainingTimeAlarm", resourceCulture);
            }
        }
        
        internal static string DatalogEventStatus {
            get {
                return ResourceManager.GetString("DatalogEventStatus", resourceCulture);
            }
        }
        
        internal static string DatalogEventWithdrawalAlarm {
            get {
                return ResourceManager.GetString("DatalogEventWithdrawalAlarm", resourceCulture);
            }
        }
        
        internal static string DatalogFilterEvacuateIssued {
            get {
                return ResourceManager.GetString("DatalogFilterEvacuateIssued", resourceCulture);
            }
        }
        
        internal static string DatalogFilterEvacuationConfirmed {
            get {
                return ResourceManager.GetString("DatalogFilterEvacuationConfirmed", resourceCulture);
            }
        }
        
        internal static string DatalogFilterPressureWarning {
            get {
                return ResourceManager.GetString("DatalogFilterPressureWarning", resourceCulture);
            }
        }
        
        internal static string DateRangePickerAmountOfDays {
            get {
                return ResourceManager.GetString("DateRangePickerAmountOfDays", resourceCulture);
            }
        }
        
        internal static string DateRangePickerClose {
            get {
                return ResourceManager.GetString("DateRangePickerClose", resourceCulture);
            }
        }
        
        internal static string DateRangePickerDays {
            get {
                return ResourceManager.GetString("DateRangePickerDays", resourceCulture);
            }
        }
        
        internal static string DateRangePickerOneDay {
            get {
                return ResourceManager.GetString("DateRangePickerOneDay", resourceCulture);
            }
        }
        
        internal static string DateRangePickerReset {
            get {
                return ResourceManager.GetString("DateRangePickerReset", resourceCulture);
            }
        }
        
        internal static string DateRangePickerSince {
            get {
                return ResourceManager.GetString("DateRangePickerSince", resourceCulture);
            }
        }
        
        internal static string DateRangePickerToday {
            get {
                return ResourceManager.GetString("DateRangePickerToday", resourceCulture);
            }
        }
        
        internal static string DateRangePickerUntil {
            get {
                return ResourceManager.GetString("DateRangePickerUntil", resourceCulture);
            }
        }
        
        internal static string DateRangePickerUntilToday {
            get {
                return ResourceManager.GetString("DateRangePickerUntilToday", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekFridayLong {
            get {
                return ResourceManager.GetString("DayOfTheWeekFridayLong", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekFridayShort {
            get {
                return ResourceManager.GetString("DayOfTheWeekFridayShort", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekMondayLong {
            get {
                return ResourceManager.GetString("DayOfTheWeekMondayLong", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekMondayShort {
            get {
                return ResourceManager.GetString("DayOfTheWeekMondayShort", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekSaturdayLong {
            get {
                return ResourceManager.GetString("DayOfTheWeekSaturdayLong", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekSaturdayShort {
            get {
                return ResourceManager.GetString("DayOfTheWeekSaturdayShort", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekSundayLong {
            get {
                return ResourceManager.GetString("DayOfTheWeekSundayLong", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekSundayShort {
            get {
                return ResourceManager.GetString("DayOfTheWeekSundayShort", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekThursdayLong {
            get {
                return ResourceManager.GetString("DayOfTheWeekThursdayLong", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekThursdayShort {
            get {
                return ResourceManager.GetString("DayOfTheWeekThursdayShort", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekTuesdayLong {
            get {
                return ResourceManager.GetString("DayOfTheWeekTuesdayLong", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekTuesdayShort {
            get {
                return ResourceManager.GetString("DayOfTheWeekTuesdayShort", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekWednesdayLong {
            get {
                return ResourceManager.GetString("DayOfTheWeekWednesdayLong", resourceCulture);
            }
        }
        
        internal static string DayOfTheWeekWednesdayShort {
            get {
                return ResourceManager.GetString("DayOfTheWeekWednesdayShort", resourceCulture);
            }
        }
        
        internal static string DefaultManualBaseStationName {
            get {
                return ResourceManager.GetString("DefaultManualBaseStationName", resourceCulture);
            }
        }
        
        internal static string DiscardChangedDataDialogHeader {
            get {
                return ResourceManager.GetString("DiscardChangedDataDialogHeader", resourceCulture);
            }
        }
        
        internal static string DiscardChangedDataDialogText {
            get {
                return ResourceManager.GetString("DiscardChangedDataDialogText", resourceCulture);
            }
        }
        
        internal static string DUMMY {
            get {
                return ResourceManager.GetString("DUMMY", resourceCulture);
            }
        }
        
        internal static string ExpanderHeaderClickToExpandTip {
            get {
                return ResourceManager.GetString("ExpanderHeaderClickToExpandTip", resourceCulture);
            }
        }
        
        internal static string FileExport {
            get {
                return ResourceManager.GetString("FileExport", resourceCulture);
            }
        }
        
        internal static string FileExportLogFilesFilter {
            get {
                return ResourceManager.GetString("FileExportLogFilesFilter", resourceCulture);
            }
        }
        
        internal static string FileExportNotSuccessful {
            get {
                return ResourceManager.GetString("FileExportNotSuccessful", resourceCulture);
            }
        }
        
        internal static string FileExportSuccessful {
            get {
                return ResourceManager.GetString("FileExportSuccessful", resourceCulture);
            }
        }
        
        internal static string FileImport {
            get {
                return ResourceManager.GetString("FileImport", resourceCulture);
            }
        }
        
        internal static string FileImportAlreadyExists {
            get {
                return ResourceManager.GetString("FileImportAlreadyExists", resourceCulture);
            }
        }
        
        internal static string FileImportLogFilesFilter {
            get {
                return ResourceManager.GetString("FileImportLogFilesFilter", resourceCulture);
            }
        }
        
        internal static string FileImportNotSuccessful {
            get {
                return ResourceManager.GetString("FileImportNotSuccessful", resourceCulture);
            }
        }
        
        internal static string FileImportSuccessful {
            get {
                return ResourceManager.GetString("FileImportSuccessful", resourceCulture);
            }
        }
        
        internal static string FileImportUnknownFiletype {
            get {
                return ResourceManager.GetString("FileImportUnknownFiletype", resourceCulture);
            }
        }
        
        internal static string FileImportValidFileTypes {
            get {
                return ResourceManager.GetString("FileImportValidFileTypes", resourceCulture);
            }
        }
        
        internal static string FilterControlWatermarkText {
            get {
                return ResourceManager.GetString("FilterControlWatermarkText", resourceCulture);
            }
        }
        
        internal static string FilterDeleteAreYouSure1 {
            get {
                return ResourceManager.GetString("FilterDeleteAreYouSure1", resourceCulture);
            }
        }
        
        internal static string FilterDeleteAreYouSure2 {
            get {
                return ResourceManager.GetString("FilterDeleteAreYouSure2", resourceCulture);
            }
        }
        
        internal static string FilterDeleteAreYouSure3 {
            get {
                return ResourceManager.GetString("FilterDeleteAreYouSure3", resourceCulture);
            }
        }
        
        internal static string FilterDeleteAreYouSure4 {
            get {
                return ResourceManager.GetString("FilterDeleteAreYouSure4", resourceCulture);
            }
        }
        
        internal static string FilterDeleteDatalog {
            get {
                return ResourceManager.GetString("FilterDeleteDatalog", resourceCulture);
            }
        }
        
        internal static string FilterDeleteDatalogs {
            get {
                return ResourceManager.GetString("FilterDeleteDatalogs", resourceCulture);
            }
        }
        
        internal static string FilterDeleteIncident {
            get {
                return ResourceManager.GetString("FilterDeleteIncident", resourceCulture);
            }
        }
        
        internal static string FilterDeleteIncidents {
            get {
                return ResourceManager.GetString("FilterDeleteIncidents", resourceCulture);
            }
        }
        
        internal static string FilterExportTitle {
            get {
                return ResourceManager.GetString("FilterExportTitle", resourceCulture);
            }
        }
        
        internal static string FilterImExportMask {
            get {
                return ResourceManager.GetString("FilterImExportMask", resourceCulture);
            }
        }
        
        internal static string FilterImportTitle {
            get {
                return ResourceManager.GetString("FilterImportTitle", resourceCulture);
            }
        }
        
        internal static string FilterIncidentExists {
            get {
                return ResourceManager.GetString("FilterIncidentExists", resourceCulture);
            }
        }
        
        internal static string FilterIncidentExported {
            get {
                return ResourceManager.GetString("FilterIncidentExported", resourceCulture);
            }
        }
        
        internal static string FilterIncidentExportError {
            get {
                return ResourceManager.GetString("FilterIncidentExportError", resourceCulture);
            }
        }
        
        internal static string FilterIncidentImported {
            get {
                return ResourceManager.GetString("FilterIncidentImported", resourceCulture);
            }
        }
        
        internal static string FilterIncidentImportError {
            get {
                return ResourceManager.GetString("FilterIncidentImportError", resourceCulture);
            }
        }
        
        internal static string FilterIncidentInvalidFile {
            get {
                return ResourceManager.GetString("FilterIncidentInvalidFile", resourceCulture);
            }
        }
        
        internal static string FilterIncidentsExported {
            get {
                return ResourceManager.GetString("FilterIncidentsExported", resourceCulture);
            }
        }
        
        internal static string FilterInfoDialogHeader {
            get {
                return ResourceManager.GetString("FilterInfoDialogHeader", resourceCulture);
            }
        }
        
        internal static string FilterInfoDialogMessage {
            get {
                return ResourceManager.GetString("FilterInfoDialogMessage", resourceCulture);
            }
        }
        
        internal static string FilteringControlDatalogTypeHeader {
            get {
                return ResourceManager.GetString("FilteringControlDatalogTypeHeader", resourceCulture);
            }
        }
        
        internal static string FilteringControlIcmAlarmHeader {
            get {
                return ResourceManager.GetString("FilteringControlIcmAlarmHeader", resourceCulture);
            }
        }
        
        internal static string FilteringControlNoUserFilter {
            get {
                return ResourceManager.GetString("FilteringControlNoUserFilter", resourceCulture);
            }
        }
        
        internal static string FilteringControlSelectedRecordsFormatStringOf {
            get {
                return ResourceManager.GetString("FilteringControlSelectedRecordsFormatStringOf", resourceCulture);
            }
        }
        
        internal static string FilteringControlSelectedRecordsFormatStringSelected {
            get {
                return ResourceManager.GetString("FilteringControlSelectedRecordsFormatStringSelected", resourceCulture);
            }
        }
        
        internal static string FilteringControlTextSearch_SearchPhraseWatermark {
            get {
                return ResourceManager.GetString("FilteringControlTextSearch_SearchPhraseWatermark", resourceCulture);
            }
        }
        
        internal static string FilteringControlTextSearch_SearchSerialNumberWatermark {
            get {
                return ResourceManager.GetString("FilteringControlTextSearch_SearchSerialNumberWatermark", resourceCulture);
            }
        }
        
        internal static string FilteringControlTextSearchHeader {
            get {
                return ResourceManager.GetString("FilteringControlTextSearchHeader", resourceCulture);
            }
        }
        
        internal static string FilteringControlTimeRangeCustom {
            get {
                return ResourceManager.GetString("FilteringControlTimeRangeCustom", resourceCulture);
            }
        }
        
        internal static string FilteringControlTimeRangeHeader {
            get {
                return ResourceManager.GetString("FilteringControlTimeRangeHeader", resourceCulture);
            }
        }
        
        internal static string FilteringControlTimeRangeLastMonth {
            get {
                return ResourceManager.GetString("FilteringControlTimeRangeLastMonth", resourceCulture);
            }
        }
        
        internal static string FilteringControlTimeRangeLastSixMonth {
            get {
                return ResourceManager.GetString("FilteringControlTimeRangeLastSixMonth", resourceCulture);
            }
        }
        
        internal static string FilteringControlTimeRangeLastWeek {
            get {
                return ResourceManager.GetString("FilteringControlTimeRangeLastWeek", resourceCulture);
            }
        }
        
        internal static string FilteringControlTimeRangeLastYear {
            get {
                return ResourceManager.GetString("FilteringControlTimeRangeLastYear", resourceCulture);
            }
        }
        
        internal static string FilteringControlTimeRangeYesterday {
            get {
                return ResourceManager.GetString("FilteringControlTimeRangeYesterday", resourceCulture);
            }
        }
        
        internal static string FilteringControlToolbarDeleteFilter {
            get {
                return ResourceManager.GetString("FilteringControlToolbarDeleteFilter", resourceCulture);
            }
        }
        
        internal static string FilteringControlToolbarExportDatalog {
            get {
                return ResourceManager.GetString("FilteringControlToolbarExportDatalog", resourceCulture);
            }
        }
        
        internal static string FilteringControlToolbarExportIncident {
            get {
                return ResourceManager.GetString("FilteringControlToolbarExportIncident", resourceCulture);
            }
        }
        
        internal static string FilteringControlToolbarExportSelectedRecords {
            get {
                return ResourceManager.GetString("FilteringControlToolbarExportSelectedRecords", resourceCulture);
            }
        }
        
        internal static string FilteringControlToolbarImportDatalog {
            get {
                return ResourceManager.GetString("FilteringControlToolbarImportDatalog", resourceCulture);
            }
        }
        
        internal static string FilteringControlToolbarImportIncident {
            get {
                return ResourceManager.GetString("FilteringControlToolbarImportIncident", resourceCulture);
            }
        }
        
        internal static string FilteringControlToolbarPrintSelectedRecords {
            get {
                return ResourceManager.GetString("FilteringControlToolbarPrintSelectedRecords", resourceCulture);
            }
        }
        
        internal static string FilteringControlToolbarSaveFilter {
            get {
                return ResourceManager.GetString("FilteringControlToolbarSaveFilter", resourceCulture);
            }
        }
        
        internal static string FilteringControlToolbarSearch {
            get {
                return ResourceManager.GetString("FilteringControlToolbarSearch", resourceCulture);
            }
        }
        
        internal static string FilteringControlToolbarShowDatalog {
            get {
                return ResourceManager.GetString("FilteringControlToolbarShowDatalog", resourceCulture);
            }
        }
        
        internal static string FilteringControlUserFilterHeader {
            get {
                return ResourceManager.GetString("FilteringControlUserFilterHeader", resourceCulture);
            }
        }
        
        internal static string FilterNoReImport {
            get {
                return ResourceManager.GetString("FilterNoReImport", resourceCulture);
            }
        }
        
        internal static string FirmwareProgrammingProgress {
            get {
                return ResourceManager.GetString("FirmwareProgrammingProgress", resourceCulture);
            }
        }
        
        internal static string FirmwareSelectNoneAvailable {
            get {
                return ResourceManager.GetString("FirmwareSelectNoneAvailable", resourceCulture);
            }
        }
        
        internal static string FirmwareUpdateDeviceSelectNoDevices {
            get {
                return ResourceManager.GetString("FirmwareUpdateDeviceSelectNoDevices", resourceCulture);
            }
        }
        
        internal static string FirmwareUploadProgress {
            get {
                return ResourceManager.GetString("FirmwareUploadProgress", resourceCulture);
            }
        }
    }
}
