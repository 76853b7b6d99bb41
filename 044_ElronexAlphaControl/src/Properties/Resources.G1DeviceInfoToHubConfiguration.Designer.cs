namespace Elronex.AlphaControl.Properties {
    internal partial class Resources {
        
        internal static string G1DeviceInfoModelName {
            get {
                return ResourceManager.GetString("G1DeviceInfoModelName", resourceCulture);
            }
        }
        
        internal static string G1DeviceInfoSoftwareVersion {
            get {
                return ResourceManager.GetString("G1DeviceInfoSoftwareVersion", resourceCulture);
            }
        }
        
        internal static string G1EmptyTagMessage {
            get {
                return ResourceManager.GetString("G1EmptyTagMessage", resourceCulture);
            }
        }
        
        internal static string G1EraseTagDescription {
            get {
                return ResourceManager.GetString("G1EraseTagDescription", resourceCulture);
            }
        }
        
        internal static string G1EraseTagName {
            get {
                return ResourceManager.GetString("G1EraseTagName", resourceCulture);
            }
        }
        
        internal static string G1ErrorDeserializingTag {
            get {
                return ResourceManager.GetString("G1ErrorDeserializingTag", resourceCulture);
            }
        }
        
        internal static string G1FirmwareApplyConfirmationHeader {
            get {
                return ResourceManager.GetString("G1FirmwareApplyConfirmationHeader", resourceCulture);
            }
        }
        
        internal static string G1FirmwareApplyConfirmationMessageMultiple {
            get {
                return ResourceManager.GetString("G1FirmwareApplyConfirmationMessageMultiple", resourceCulture);
            }
        }
        
        internal static string G1FirmwareApplyConfirmationMessageSingle {
            get {
                return ResourceManager.GetString("G1FirmwareApplyConfirmationMessageSingle", resourceCulture);
            }
        }
        
        internal static string G1FirmwareApplyErrorHeader {
            get {
                return ResourceManager.GetString("G1FirmwareApplyErrorHeader", resourceCulture);
            }
        }
        
        internal static string G1FirmwareApplyErrorMessage {
            get {
                return ResourceManager.GetString("G1FirmwareApplyErrorMessage", resourceCulture);
            }
        }
        
        internal static string G1FirmwareApplyErrorMessageNoBluetooth {
            get {
                return ResourceManager.GetString("G1FirmwareApplyErrorMessageNoBluetooth", resourceCulture);
            }
        }
        
        internal static string G1FirmwareButtonTextUpdateApply {
            get {
                return ResourceManager.GetString("G1FirmwareButtonTextUpdateApply", resourceCulture);
            }
        }
        
        internal static string G1FirmwareCheckForUpdate {
            get {
                return ResourceManager.GetString("G1FirmwareCheckForUpdate", resourceCulture);
            }
        }
        
        internal static string G1FirmwareCouldntReachServer {
            get {
                return ResourceManager.GetString("G1FirmwareCouldntReachServer", resourceCulture);
            }
        }
        
        internal static string G1FirmwareDownloadFailed {
            get {
                return ResourceManager.GetString("G1FirmwareDownloadFailed", resourceCulture);
            }
        }
        
        internal static string G1FirmwareFileName {
            get {
                return ResourceManager.GetString("G1FirmwareFileName", resourceCulture);
            }
        }
        
        internal static string G1FirmwareImportFailed {
            get {
                return ResourceManager.GetString("G1FirmwareImportFailed", resourceCulture);
            }
        }
        
        internal static string G1FirmwareImportFileToolTip {
            get {
                return ResourceManager.GetString("G1FirmwareImportFileToolTip", resourceCulture);
            }
        }
        
        internal static string G1FirmwareIndividualStatus_InProgress {
            get {
                return ResourceManager.GetString("G1FirmwareIndividualStatus_InProgress", resourceCulture);
            }
        }
        
        internal static string G1FirmwareSelectOtherToolTip {
            get {
                return ResourceManager.GetString("G1FirmwareSelectOtherToolTip", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_AlreadyUpToDate {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_AlreadyUpToDate", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_BadFile {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_BadFile", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_Cancelling {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_Cancelling", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_CompletedSuccessfully {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_CompletedSuccessfully", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_CompletedWithError {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_CompletedWithError", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_CouldNotConnect {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_CouldNotConnect", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_DeviceFailedToRespond {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_DeviceFailedToRespond", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_IncompatibleBootloader {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_IncompatibleBootloader", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_ProgrammingDevices {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_ProgrammingDevices", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_ProgrammingFailed {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_ProgrammingFailed", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_ResettingModules {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_ResettingModules", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_Starting {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_Starting", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_TimedoutToService {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_TimedoutToService", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_UploadingFile {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_UploadingFile", resourceCulture);
            }
        }
        
        internal static string G1FirmwareStatus_WrongUpdate {
            get {
                return ResourceManager.GetString("G1FirmwareStatus_WrongUpdate", resourceCulture);
            }
        }
        
        internal static string G1FirmwareType_ControlModule {
            get {
                return ResourceManager.GetString("G1FirmwareType_ControlModule", resourceCulture);
            }
        }
        
        internal static string G1FirmwareType_ControlModuleGraphics {
            get {
                return ResourceManager.GetString("G1FirmwareType_ControlModuleGraphics", resourceCulture);
            }
        }
        
        internal static string G1FirmwareType_PowerModule {
            get {
                return ResourceManager.GetString("G1FirmwareType_PowerModule", resourceCulture);
            }
        }
        
        internal static string G1FirmwareType_SecondStageModule {
            get {
                return ResourceManager.GetString("G1FirmwareType_SecondStageModule", resourceCulture);
            }
        }
        
        internal static string G1FirmwareType_TIC {
            get {
                return ResourceManager.GetString("G1FirmwareType_TIC", resourceCulture);
            }
        }
        
        internal static string G1FirmwareType_TICData {
            get {
                return ResourceManager.GetString("G1FirmwareType_TICData", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateApplyToolTip {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateApplyToolTip", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateDescriptionLabel {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateDownloadVersion {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateDownloadVersion", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateFoundHeader {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateFoundHeader", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateFoundMessage {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateFoundMessage", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateHeader {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateHeader", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateLocationLabel {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateLocationLabel", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateLocationLocal {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateLocationLocal", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateLocationRemote {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateLocationRemote", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateNameLabel {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateNameLabel", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdatePublishedDateLabel {
            get {
                return ResourceManager.GetString("G1FirmwareUpdatePublishedDateLabel", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateSelectDevices {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateSelectDevices", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateSelectVersionHeader {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateSelectVersionHeader", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateUpToDate {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateUpToDate", resourceCulture);
            }
        }
        
        internal static string G1FirmwareUpdateVersionLabel {
            get {
                return ResourceManager.GetString("G1FirmwareUpdateVersionLabel", resourceCulture);
            }
        }
        
        internal static string G1LogBreathingRate {
            get {
                return ResourceManager.GetString("G1LogBreathingRate", resourceCulture);
            }
        }
        
        internal static string G1LogBreathingRateDisplayName {
            get {
                return ResourceManager.GetString("G1LogBreathingRateDisplayName", resourceCulture);
            }
        }
        
        internal static string G1LogBreathingRateHintLiter {
            get {
                return ResourceManager.GetString("G1LogBreathingRateHintLiter", resourceCulture);
            }
        }
        
        internal static string G1NoSavedAssignmentRecords {
            get {
                return ResourceManager.GetString("G1NoSavedAssignmentRecords", resourceCulture);
            }
        }
        
        internal static string G1NoSavedPersonnelRecords {
            get {
                return ResourceManager.GetString("G1NoSavedPersonnelRecords", resourceCulture);
            }
        }
        
        internal static string G1PersonnelComboHeader {
            get {
                return ResourceManager.GetString("G1PersonnelComboHeader", resourceCulture);
            }
        }
        
        internal static string G1PersonnelCreateNew {
            get {
                return ResourceManager.GetString("G1PersonnelCreateNew", resourceCulture);
            }
        }
        
        internal static string G1PersonnelDetailsHeader {
            get {
                return ResourceManager.GetString("G1PersonnelDetailsHeader", resourceCulture);
            }
        }
        
        internal static string G1PersonnelFilterId {
            get {
                return ResourceManager.GetString("G1PersonnelFilterId", resourceCulture);
            }
        }
        
        internal static string G1PersonnelFilterIdWatermark {
            get {
                return ResourceManager.GetString("G1PersonnelFilterIdWatermark", resourceCulture);
            }
        }
        
        internal static string G1PersonnelFilterLastName {
            get {
                return ResourceManager.GetString("G1PersonnelFilterLastName", resourceCulture);
            }
        }
        
        internal static string G1PersonnelFilterLastNameWatermark {
            get {
                return ResourceManager.GetString("G1PersonnelFilterLastNameWatermark", resourceCulture);
            }
        }
        
        internal static string G1PersonnelFirstNameHelperText {
            get {
                return ResourceManager.GetString("G1PersonnelFirstNameHelperText", resourceCulture);
            }
        }
        
        internal static string G1PersonnelFirstNameLabel {
            get {
                return ResourceManager.GetString("G1PersonnelFirstNameLabel", resourceCulture);
            }
        }
        
        internal static string G1PersonnelIdHelperText {
            get {
                return ResourceManager.GetString("G1PersonnelIdHelperText", resourceCulture);
            }
        }
        
        internal static string G1PersonnelIdLabel {
            get {
                return ResourceManager.GetString("G1PersonnelIdLabel", resourceCulture);
            }
        }
        
        internal static string G1PersonnelLastNameHelperText {
            get {
                return ResourceManager.GetString("G1PersonnelLastNameHelperText", resourceCulture);
            }
        }
        
        internal static string G1PersonnelLastNameLabel {
            get {
                return ResourceManager.GetString("G1PersonnelLastNameLabel", resourceCulture);
            }
        }
        
        internal static string G1PersonnelMiddleNameHelperText {
            get {
                return ResourceManager.GetString("G1PersonnelMiddleNameHelperText", resourceCulture);
            }
        }
        
        internal static string G1PersonnelMiddleNameLabel {
            get {
                return ResourceManager.GetString("G1PersonnelMiddleNameLabel", resourceCulture);
            }
        }
        
        internal static string G1PersonnelRankNameHelperText {
            get {
                return ResourceManager.GetString("G1PersonnelRankNameHelperText", resourceCulture);
            }
        }
        
        internal static string G1PersonnelRankNameLabel {
            get {
                return ResourceManager.GetString("G1PersonnelRankNameLabel", resourceCulture);
            }
        }
        
        internal static string G1PersonnelRankTypeHelperText {
            get {
                return ResourceManager.GetString("G1PersonnelRankTypeHelperText", resourceCulture);
            }
        }
        
        internal static string G1PersonnelRankTypeLabel {
            get {
                return ResourceManager.GetString("G1PersonnelRankTypeLabel", resourceCulture);
            }
        }
        
        internal static string G1PersonnelTagCreate {
            get {
                return ResourceManager.GetString("G1PersonnelTagCreate", resourceCulture);
            }
        }
        
        internal static string G1PersonnelTagCreateDescription {
            get {
                return ResourceManager.GetString("G1PersonnelTagCreateDescription", resourceCulture);
            }
        }
        
        internal static string G1PersonnelTagEdit {
            get {
                return ResourceManager.GetString("G1PersonnelTagEdit", resourceCulture);
            }
        }
        
        internal static string G1PersonnelUserNameHelperText {
            get {
                return ResourceManager.GetString("G1PersonnelUserNameHelperText", resourceCulture);
            }
        }
        
        internal static string G1PersonnelUserNameLabel {
            get {
                return ResourceManager.GetString("G1PersonnelUserNameLabel", resourceCulture);
            }
        }
        
        internal static string G1PrimaryTaskExistsLabel {
            get {
                return ResourceManager.GetString("G1PrimaryTaskExistsLabel", resourceCulture);
            }
        }
        
        internal static string G1PrimaryTaskIdHelperText {
            get {
                return ResourceManager.GetString("G1PrimaryTaskIdHelperText", resourceCulture);
            }
        }
        
        internal static string G1PrimaryTaskIdLabel {
            get {
                return ResourceManager.GetString("G1PrimaryTaskIdLabel", resourceCulture);
            }
        }

        internal static string G1PrimaryTaskTypeHelperText {
            get {
                return ResourceManager.GetString("G1PrimaryTaskTypeHelperText", resourceCulture);
            }
        }
        
        internal static string G1PrimaryTaskTypeLabel {
            get {
                return ResourceManager.GetString("G1PrimaryTaskTypeLabel", resourceCulture);
            }
        }
        
        internal static string G1ResourceAssignmentDetailsHeader {
            get {
                return ResourceManager.GetString("G1ResourceAssignmentDetailsHeader", resourceCulture);
            }
        }
        
        internal static string G1ResourceAssignmentTagCreateDescription {
            get {
                return ResourceManager.GetString("G1ResourceAssignmentTagCreateDescription", resourceCulture);
            }
        }
        
        internal static string G1SpecialOverhaulAckName {
            get {
                return ResourceManager.GetString("G1SpecialOverhaulAckName", resourceCulture);
            }
        }
        
        internal static string G1SpecialResetBluetoothBondingDescription {
            get {
                return ResourceManager.GetString("G1SpecialResetBluetoothBondingDescription", resourceCulture);
            }
        }
        
        internal static string G1SpecialResetBluetoothBondingName {
            get {
                return ResourceManager.GetString("G1SpecialResetBluetoothBondingName", resourceCulture);
            }
        }
        
        internal static string G1SpecialResetConfigDescription {
            get {
                return ResourceManager.GetString("G1SpecialResetConfigDescription", resourceCulture);
            }
        }
        
        internal static string G1SpecialResetConfigName {
            get {
                return ResourceManager.GetString("G1SpecialResetConfigName", resourceCulture);
            }
        }
        
        internal static string G1SpecialResetDescription {
            get {
                return ResourceManager.GetString("G1SpecialResetDescription", resourceCulture);
            }
        }
        
        internal static string G1SpecialResetHeader {
            get {
                return ResourceManager.GetString("G1SpecialResetHeader", resourceCulture);
            }
        }
        
        internal static string G1SpecialResetLogsDescription {
            get {
                return ResourceManager.GetString("G1SpecialResetLogsDescription", resourceCulture);
            }
        }
        
        internal static string G1SpecialResetLogsName {
            get {
                return ResourceManager.GetString("G1SpecialResetLogsName", resourceCulture);
            }
        }
        
        internal static string G1SpecialResetOverhaulDescription {
            get {
                return ResourceManager.GetString("G1SpecialResetOverhaulDescription", resourceCulture);
            }
        }
        
        internal static string G1SpecialResetOverhaulName {
            get {
                return ResourceManager.GetString("G1SpecialResetOverhaulName", resourceCulture);
            }
        }
        
        internal static string G1SpecialResetTagsDescription {
            get {
                return ResourceManager.GetString("G1SpecialResetTagsDescription", resourceCulture);
            }
        }
        
        internal static string G1SpecialResetTagsName {
            get {
                return ResourceManager.GetString("G1SpecialResetTagsName", resourceCulture);
            }
        }
        
        internal static string G1SpecialTagReadFormat {
            get {
                return ResourceManager.GetString("G1SpecialTagReadFormat", resourceCulture);
            }
        }
        
        internal static string G1SpecialTrainingBatteryDescription {
            get {
                return ResourceManager.GetString("G1SpecialTrainingBatteryDescription", resourceCulture);
            }
        }
        
        internal static string G1SpecialTrainingBatteryName {
            get {
                return ResourceManager.GetString("G1SpecialTrainingBatteryName", resourceCulture);
            }
        }
        
        internal static string G1SpecialTrainingDescription {
            get {
                return ResourceManager.GetString("G1SpecialTrainingDescription", resourceCulture);
            }
        }
        
        internal static string G1SpecialTrainingDisabledDescription {
            get {
                return ResourceManager.GetString("G1SpecialTrainingDisabledDescription", resourceCulture);
            }
        }
        
        internal static string G1SpecialTrainingDisabledName {
            get {
                return ResourceManager.GetString("G1SpecialTrainingDisabledName", resourceCulture);
            }
        }
        
        internal static string G1SpecialTrainingEvacDescription {
            get {
                return ResourceManager.GetString("G1SpecialTrainingEvacDescription", resourceCulture);
            }
        }
        
        internal static string G1SpecialTrainingEvacName {
            get {
                return ResourceManager.GetString("G1SpecialTrainingEvacName", resourceCulture);
            }
        }

        internal static string G1SpecialTrainingHeader {
            get {
                return ResourceManager.GetString("G1SpecialTrainingHeader", resourceCulture);
            }
        }
        
        internal static string G1SpecialTrainingPassDelayDescription {
            get {
                return ResourceManager.GetString("G1SpecialTrainingPassDelayDescription", resourceCulture);
            }
        }
        
        internal static string G1SpecialTrainingPassDelayName {
            get {
                return ResourceManager.GetString("G1SpecialTrainingPassDelayName", resourceCulture);
            }
        }
        
        internal static string G1SpecialTrainingTempDescription {
            get {
                return ResourceManager.GetString("G1SpecialTrainingTempDescription", resourceCulture);
            }
        }
        
        internal static string G1SpecialTrainingTempName {
            get {
                return ResourceManager.GetString("G1SpecialTrainingTempName", resourceCulture);
            }
        }
        
        internal static string G1TagPersonnelTagName {
            get {
                return ResourceManager.GetString("G1TagPersonnelTagName", resourceCulture);
            }
        }
        
        internal static string G1TagResourceTagName {
            get {
                return ResourceManager.GetString("G1TagResourceTagName", resourceCulture);
            }
        }
        
        internal static string G1TagSpecialTags {
            get {
                return ResourceManager.GetString("G1TagSpecialTags", resourceCulture);
            }
        }
        
        internal static string G1TagTypeAsset {
            get {
                return ResourceManager.GetString("G1TagTypeAsset", resourceCulture);
            }
        }
        
        internal static string G1TagTypeG1Tag {
            get {
                return ResourceManager.GetString("G1TagTypeG1Tag", resourceCulture);
            }
        }
        
        internal static string G1TagTypeUnknown {
            get {
                return ResourceManager.GetString("G1TagTypeUnknown", resourceCulture);
            }
        }
        
        internal static string G1TagWelcomeDescription {
            get {
                return ResourceManager.GetString("G1TagWelcomeDescription", resourceCulture);
            }
        }
        
        internal static string G1TagWriterDeviceSelectAvailableDevice {
            get {
                return ResourceManager.GetString("G1TagWriterDeviceSelectAvailableDevice", resourceCulture);
            }
        }
        
        internal static string G1TagWriterDeviceSelectNoDevices {
            get {
                return ResourceManager.GetString("G1TagWriterDeviceSelectNoDevices", resourceCulture);
            }
        }
        
        internal static string G1TagWriterDisconnected {
            get {
                return ResourceManager.GetString("G1TagWriterDisconnected", resourceCulture);
            }
        }
        
        internal static string G1TagWriterNoDevice {
            get {
                return ResourceManager.GetString("G1TagWriterNoDevice", resourceCulture);
            }
        }
        
        internal static string G1TagWrittenSuccessfullyMessage {
            get {
                return ResourceManager.GetString("G1TagWrittenSuccessfullyMessage", resourceCulture);
            }
        }
        
        internal static string G1UnknownTagMessage {
            get {
                return ResourceManager.GetString("G1UnknownTagMessage", resourceCulture);
            }
        }
        
        internal static string HourShort {
            get {
                return ResourceManager.GetString("HourShort", resourceCulture);
            }
        }
        
        internal static string HoursMultiple {
            get {
                return ResourceManager.GetString("HoursMultiple", resourceCulture);
            }
        }
        
        internal static string HoursShort {
            get {
                return ResourceManager.GetString("HoursShort", resourceCulture);
            }
        }
        
        internal static string HoursSingle {
            get {
                return ResourceManager.GetString("HoursSingle", resourceCulture);
            }
        }
        
        internal static string HubConfigAccessPointHeader {
            get {
                return ResourceManager.GetString("HubConfigAccessPointHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigApnHeader {
            get {
                return ResourceManager.GetString("HubConfigApnHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigApnPasswordHeader {
            get {
                return ResourceManager.GetString("HubConfigApnPasswordHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigApnPasswordWatermark {
            get {
                return ResourceManager.GetString("HubConfigApnPasswordWatermark", resourceCulture);
            }
        }
        
        internal static string HubConfigApnUserHeader {
            get {
                return ResourceManager.GetString("HubConfigApnUserHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigApnUserWatermark {
            get {
                return ResourceManager.GetString("HubConfigApnUserWatermark", resourceCulture);
            }
        }
        
        internal static string HubConfigApnWatermark {
            get {
                return ResourceManager.GetString("HubConfigApnWatermark", resourceCulture);
            }
        }
        
        internal static string HubConfigClientModeHeader {
            get {
                return ResourceManager.GetString("HubConfigClientModeHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigCommonHeader {
            get {
                return ResourceManager.GetString("HubConfigCommonHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigComputerNameHeader {
            get {
                return ResourceManager.GetString("HubConfigComputerNameHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigComputerNameWatermark {
            get {
                return ResourceManager.GetString("HubConfigComputerNameWatermark", resourceCulture);
            }
        }
        
        internal static string HubConfigCurrentHubTimeHeader {
            get {
                return ResourceManager.GetString("HubConfigCurrentHubTimeHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigDateTimeHeader {
            get {
                return ResourceManager.GetString("HubConfigDateTimeHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigDhcpHeader {
            get {
                return ResourceManager.GetString("HubConfigDhcpHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigEditTitle {
            get {
                return ResourceManager.GetString("HubConfigEditTitle", resourceCulture);
            }
        }
        
        internal static string HubConfigEthernetHeader {
            get {
                return ResourceManager.GetString("HubConfigEthernetHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigGatewayHeader {
            get {
                return ResourceManager.GetString("HubConfigGatewayHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigGatewayWatermark {
            get {
                return ResourceManager.GetString("HubConfigGatewayWatermark", resourceCulture);
            }
        }
        
        internal static string HubConfigIpAddressHeader {
            get {
                return ResourceManager.GetString("HubConfigIpAddressHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigIpAddressWatermark {
            get {
                return ResourceManager.GetString("HubConfigIpAddressWatermark", resourceCulture);
            }
        }
        
        internal static string HubConfigLteModeHeader {
            get {
                return ResourceManager.GetString("HubConfigLteModeHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigLteSettingsHeader {
            get {
                return ResourceManager.GetString("HubConfigLteSettingsHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigMacAddressEthernet {
            get {
                return ResourceManager.GetString("HubConfigMacAddressEthernet", resourceCulture);
            }
        }
        
        internal static string HubConfigMacAddressHeader {
            get {
                return ResourceManager.GetString("HubConfigMacAddressHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigMacAddressWifi {
            get {
                return ResourceManager.GetString("HubConfigMacAddressWifi", resourceCulture);
            }
        }
        
        internal static string HubConfigMessageConnectionFailed {
            get {
                return ResourceManager.GetString("HubConfigMessageConnectionFailed", resourceCulture);
            }
        }
        
        internal static string HubConfigMessageInvalidHostName {
            get {
                return ResourceManager.GetString("HubConfigMessageInvalidHostName", resourceCulture);
            }
        }
        
        internal static string HubConfigMessageInvalidIpAddress {
            get {
                return ResourceManager.GetString("HubConfigMessageInvalidIpAddress", resourceCulture);
            }
        }
        
        internal static string HubConfigMessageInvalidSimPin {
            get {
                return ResourceManager.GetString("HubConfigMessageInvalidSimPin", resourceCulture);
            }
        }
        
        internal static string HubConfigMessageInvalidSsid {
            get {
                return ResourceManager.GetString("HubConfigMessageInvalidSsid", resourceCulture);
            }
        }
        
        internal static string HubConfigMessageInvalidWifiKey {
            get {
                return ResourceManager.GetString("HubConfigMessageInvalidWifiKey", resourceCulture);
            }
        }
        
        internal static string HubConfigMessageRestartContent {
            get {
                return ResourceManager.GetString("HubConfigMessageRestartContent", resourceCulture);
            }
        }
        
        internal static string HubConfigMessageRestartHeader {
            get {
                return ResourceManager.GetString("HubConfigMessageRestartHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigPrimaryDnsHeader {
            get {
                return ResourceManager.GetString("HubConfigPrimaryDnsHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigPrimaryDnsWatermark {
            get {
                return ResourceManager.GetString("HubConfigPrimaryDnsWatermark", resourceCulture);
            }
        }
        
        internal static string HubConfigReadFromHubButton {
            get {
                return ResourceManager.GetString("HubConfigReadFromHubButton", resourceCulture);
            }
        }
        
        internal static string HubConfigRoamingHeader {
            get {
                return ResourceManager.GetString("HubConfigRoamingHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigSecondaryDnsHeader {
            get {
                return ResourceManager.GetString("HubConfigSecondaryDnsHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigSecondaryDnsWatermark {
            get {
                return ResourceManager.GetString("HubConfigSecondaryDnsWatermark", resourceCulture);
            }
        }
        
        internal static string HubConfigSimPinHeader {
            get {
                return ResourceManager.GetString("HubConfigSimPinHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigSimPinWatermark {
            get {
                return ResourceManager.GetString("HubConfigSimPinWatermark", resourceCulture);
            }
        }
        
        internal static string HubConfigSsidHeader {
            get {
                return ResourceManager.GetString("HubConfigSsidHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigSsidWatermark {
            get {
                return ResourceManager.GetString("HubConfigSsidWatermark", resourceCulture);
            }
        }
        
        internal static string HubConfigSubnetHeader {
            get {
                return ResourceManager.GetString("HubConfigSubnetHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigSubnetWatermark {
            get {
                return ResourceManager.GetString("HubConfigSubnetWatermark", resourceCulture);
            }
        }
        
        internal static string HubConfigSyncHubWithComputerTimeDescription {
            get {
                return ResourceManager.GetString("HubConfigSyncHubWithComputerTimeDescription", resourceCulture);
            }
        }
        
        internal static string HubConfigSyncHubWithComputerTimeHeader {
            get {
                return ResourceManager.GetString("HubConfigSyncHubWithComputerTimeHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigurationAcceptComputerNameContent {
            get {
                return ResourceManager.GetString("HubConfigurationAcceptComputerNameContent", resourceCulture);
            }
        }
        
        internal static string HubConfigurationAcceptComputerNameHeader {
            get {
                return ResourceManager.GetString("HubConfigurationAcceptComputerNameHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigurationAcceptComputerNameRestartLater {
            get {
                return ResourceManager.GetString("HubConfigurationAcceptComputerNameRestartLater", resourceCulture);
            }
        }
        
        internal static string HubConfigurationAcceptComputerNameRestartNow {
            get {
                return ResourceManager.GetString("HubConfigurationAcceptComputerNameRestartNow", resourceCulture);
            }
        }
        
        internal static string HubConfigurationAcceptUnregisterContent {
            get {
                return ResourceManager.GetString("HubConfigurationAcceptUnregisterContent", resourceCulture);
            }
        }
        
        internal static string HubConfigurationAcceptUnregisterHeader {
            get {
                return ResourceManager.GetString("HubConfigurationAcceptUnregisterHeader", resourceCulture);
            }
        }
        
        internal static string HubConfigurationAcceptUnregisterHint {
            get {
                return ResourceManager.GetString("HubConfigurationAcceptUnregisterHint", resourceCulture);
            }
        }
        
        internal static string HubConfigurationAcceptUnregisterNote {
            get {
                return ResourceManager.GetString("HubConfigurationAcceptUnregisterNote", resourceCulture);
            }
        }
    }
}
