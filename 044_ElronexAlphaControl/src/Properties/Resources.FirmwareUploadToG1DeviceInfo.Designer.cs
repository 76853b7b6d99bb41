namespace Elronex.AlphaControl.Properties {
    internal partial class Resources {
        
        internal static string FirmwareUploadProgressOverallStatus {
            get {
                return ResourceManager.GetString("FirmwareUploadProgressOverallStatus", resourceCulture);
            }
        }
        
        internal static string G1 {
            get {
                return ResourceManager.GetString("G1", resourceCulture);
            }
        }
        
        internal static string G1AssignmentCreateNew {
            get {
                return ResourceManager.GetString("G1AssignmentCreateNew", resourceCulture);
            }
        }
        
        internal static string G1AssignmentExistsLabel {
            get {
                return ResourceManager.GetString("G1AssignmentExistsLabel", resourceCulture);
            }
        }
        
        internal static string G1AssignmentIdHelperText {
            get {
                return ResourceManager.GetString("G1AssignmentIdHelperText", resourceCulture);
            }
        }
        
        internal static string G1AssignmentIdLabel {
            get {
                return ResourceManager.GetString("G1AssignmentIdLabel", resourceCulture);
            }
        }
        
        internal static string G1AssignmentSeatNumberHelperText {
            get {
                return ResourceManager.GetString("G1AssignmentSeatNumberHelperText", resourceCulture);
            }
        }
        
        internal static string G1AssignmentSeatNumberLabel {
            get {
                return ResourceManager.GetString("G1AssignmentSeatNumberLabel", resourceCulture);
            }
        }
        
        internal static string G1AssignmentTypeHelperText {
            get {
                return ResourceManager.GetString("G1AssignmentTypeHelperText", resourceCulture);
            }
        }
        
        internal static string G1AssignmentTypeLabel {
            get {
                return ResourceManager.GetString("G1AssignmentTypeLabel", resourceCulture);
            }
        }
        
        internal static string G1BluetooothAudioPairingTagAddress {
            get {
                return ResourceManager.GetString("G1BluetooothAudioPairingTagAddress", resourceCulture);
            }
        }
        
        internal static string G1BluetooothAudioPairingTagDescriptionDiscover {
            get {
                return ResourceManager.GetString("G1BluetooothAudioPairingTagDescriptionDiscover", resourceCulture);
            }
        }
        
        internal static string G1BluetooothAudioPairingTagDiscovered {
            get {
                return ResourceManager.GetString("G1BluetooothAudioPairingTagDiscovered", resourceCulture);
            }
        }
        
        internal static string G1BluetooothAudioPairingTagDisplayName {
            get {
                return ResourceManager.GetString("G1BluetooothAudioPairingTagDisplayName", resourceCulture);
            }
        }
        
        internal static string G1BluetooothAudioPairingTagFoundTag {
            get {
                return ResourceManager.GetString("G1BluetooothAudioPairingTagFoundTag", resourceCulture);
            }
        }
        
        internal static string G1BluetooothAudioPairingTagHeader {
            get {
                return ResourceManager.GetString("G1BluetooothAudioPairingTagHeader", resourceCulture);
            }
        }
        
        internal static string G1BluetooothAudioPairingTagId {
            get {
                return ResourceManager.GetString("G1BluetooothAudioPairingTagId", resourceCulture);
            }
        }
        
        internal static string G1BluetooothAudioPairingTagName {
            get {
                return ResourceManager.GetString("G1BluetooothAudioPairingTagName", resourceCulture);
            }
        }
        
        internal static string G1BluetooothAudioPairingTagNameDiscover {
            get {
                return ResourceManager.GetString("G1BluetooothAudioPairingTagNameDiscover", resourceCulture);
            }
        }
        
        internal static string G1BluetooothAudioPairingTagNoDevice {
            get {
                return ResourceManager.GetString("G1BluetooothAudioPairingTagNoDevice", resourceCulture);
            }
        }
        
        internal static string G1BluetoothConfiguration {
            get {
                return ResourceManager.GetString("G1BluetoothConfiguration", resourceCulture);
            }
        }
        
        internal static string G1BluetoothConnectionWelcomeMessage {
            get {
                return ResourceManager.GetString("G1BluetoothConnectionWelcomeMessage", resourceCulture);
            }
        }
        
        internal static string G1BluetoothDatalogHeader {
            get {
                return ResourceManager.GetString("G1BluetoothDatalogHeader", resourceCulture);
            }
        }
        
        internal static string G1BluetoothDatalogScanDescription {
            get {
                return ResourceManager.GetString("G1BluetoothDatalogScanDescription", resourceCulture);
            }
        }
        
        internal static string G1BluetoothDeviceSelectAvailableDevice {
            get {
                return ResourceManager.GetString("G1BluetoothDeviceSelectAvailableDevice", resourceCulture);
            }
        }
        
        internal static string G1BluetoothDeviceSelectNoDevices {
            get {
                return ResourceManager.GetString("G1BluetoothDeviceSelectNoDevices", resourceCulture);
            }
        }
        
        internal static string G1BluetoothDownloadLog {
            get {
                return ResourceManager.GetString("G1BluetoothDownloadLog", resourceCulture);
            }
        }
        
        internal static string G1BluetoothFailedToConnectBody {
            get {
                return ResourceManager.GetString("G1BluetoothFailedToConnectBody", resourceCulture);
            }
        }
        
        internal static string G1BluetoothFirmwareResetTimeout6 {
            get {
                return ResourceManager.GetString("G1BluetoothFirmwareResetTimeout6", resourceCulture);
            }
        }
        
        internal static string G1BluetoothFirmwareResetTimeout8 {
            get {
                return ResourceManager.GetString("G1BluetoothFirmwareResetTimeout8", resourceCulture);
            }
        }
        
        internal static string G1BluetoothFirmwareResetTimeoutContact {
            get {
                return ResourceManager.GetString("G1BluetoothFirmwareResetTimeoutContact", resourceCulture);
            }
        }
        
        internal static string G1BluetoothFirmwareResetTimeoutDescription {
            get {
                return ResourceManager.GetString("G1BluetoothFirmwareResetTimeoutDescription", resourceCulture);
            }
        }
        
        internal static string G1BluetoothFirmwareResetTimeoutHeader {
            get {
                return ResourceManager.GetString("G1BluetoothFirmwareResetTimeoutHeader", resourceCulture);
            }
        }
        
        internal static string G1BluetoothFirmwareScanDescription {
            get {
                return ResourceManager.GetString("G1BluetoothFirmwareScanDescription", resourceCulture);
            }
        }
        
        internal static string G1BluetoothModule {
            get {
                return ResourceManager.GetString("G1BluetoothModule", resourceCulture);
            }
        }
        
        internal static string G1BluetoothRenaming {
            get {
                return ResourceManager.GetString("G1BluetoothRenaming", resourceCulture);
            }
        }
        
        internal static string G1BluetoothScan {
            get {
                return ResourceManager.GetString("G1BluetoothScan", resourceCulture);
            }
        }
        
        internal static string G1BluetoothScanDescription {
            get {
                return ResourceManager.GetString("G1BluetoothScanDescription", resourceCulture);
            }
        }
        
        internal static string G1ComboTagDescriptionDiscover {
            get {
                return ResourceManager.GetString("G1ComboTagDescriptionDiscover", resourceCulture);
            }
        }
        
        internal static string G1ComboTagHeader {
            get {
                return ResourceManager.GetString("G1ComboTagHeader", resourceCulture);
            }
        }
        
        internal static string G1ComboTagName {
            get {
                return ResourceManager.GetString("G1ComboTagName", resourceCulture);
            }
        }
        
        internal static string G1ConfigAlarmSettingsDescription {
            get {
                return ResourceManager.GetString("G1ConfigAlarmSettingsDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigAlarmSettingsHeader {
            get {
                return ResourceManager.GetString("G1ConfigAlarmSettingsHeader", resourceCulture);
            }
        }
        
        internal static string G1ConfigBacklightTiltBehaviorDescription {
            get {
                return ResourceManager.GetString("G1ConfigBacklightTiltBehaviorDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigBacklightTiltBehaviorLabel {
            get {
                return ResourceManager.GetString("G1ConfigBacklightTiltBehaviorLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigBacklightTiltDescription {
            get {
                return ResourceManager.GetString("G1ConfigBacklightTiltDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigBacklightTiltDurationDescription {
            get {
                return ResourceManager.GetString("G1ConfigBacklightTiltDurationDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigBacklightTiltDurationLabel {
            get {
                return ResourceManager.GetString("G1ConfigBacklightTiltDurationLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigBacklightTiltExistsLabel {
            get {
                return ResourceManager.GetString("G1ConfigBacklightTiltExistsLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigBluetoothNameDescription {
            get {
                return ResourceManager.GetString("G1ConfigBluetoothNameDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigBluetoothNameLabel {
            get {
                return ResourceManager.GetString("G1ConfigBluetoothNameLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigBluetoothPairSaveDescription {
            get {
                return ResourceManager.GetString("G1ConfigBluetoothPairSaveDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigBluetoothPairSaveLabel {
            get {
                return ResourceManager.GetString("G1ConfigBluetoothPairSaveLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigBluetoothPinDescription {
            get {
                return ResourceManager.GetString("G1ConfigBluetoothPinDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigBluetoothPinLabel {
            get {
                return ResourceManager.GetString("G1ConfigBluetoothPinLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigBluetoothSettingsDescription {
            get {
                return ResourceManager.GetString("G1ConfigBluetoothSettingsDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigBluetoothSettingsHeader {
            get {
                return ResourceManager.GetString("G1ConfigBluetoothSettingsHeader", resourceCulture);
            }
        }
        
        internal static string G1ConfigBluetoothStateDescription {
            get {
                return ResourceManager.GetString("G1ConfigBluetoothStateDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigBluetoothStateLabel {
            get {
                return ResourceManager.GetString("G1ConfigBluetoothStateLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigChangeBluetoothNameDescription {
            get {
                return ResourceManager.GetString("G1ConfigChangeBluetoothNameDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigChangeBluetoothNameLabel {
            get {
                return ResourceManager.GetString("G1ConfigChangeBluetoothNameLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigCreateDescription {
            get {
                return ResourceManager.GetString("G1ConfigCreateDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigCreateNew {
            get {
                return ResourceManager.GetString("G1ConfigCreateNew", resourceCulture);
            }
        }
        
        internal static string G1ConfigCylinderDescription {
            get {
                return ResourceManager.GetString("G1ConfigCylinderDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigCylinderExists {
            get {
                return ResourceManager.GetString("G1ConfigCylinderExists", resourceCulture);
            }
        }
        
        internal static string G1ConfigCylinderPressure {
            get {
                return ResourceManager.GetString("G1ConfigCylinderPressure", resourceCulture);
            }
        }
        
        internal static string G1ConfigCylinderPressureDescription {
            get {
                return ResourceManager.GetString("G1ConfigCylinderPressureDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigCylinderUnitsDescription {
            get {
                return ResourceManager.GetString("G1ConfigCylinderUnitsDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigCylinderUnitsLabel {
            get {
                return ResourceManager.GetString("G1ConfigCylinderUnitsLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigDeviceSettingsDescription {
            get {
                return ResourceManager.GetString("G1ConfigDeviceSettingsDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigDeviceSettingsHeader {
            get {
                return ResourceManager.GetString("G1ConfigDeviceSettingsHeader", resourceCulture);
            }
        }
        
        internal static string G1ConfigHudAttentionDescription {
            get {
                return ResourceManager.GetString("G1ConfigHudAttentionDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigHudAttentionLabel {
            get {
                return ResourceManager.GetString("G1ConfigHudAttentionLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigHudDisplayModeDescription {
            get {
                return ResourceManager.GetString("G1ConfigHudDisplayModeDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigHudDisplayModeLabel {
            get {
                return ResourceManager.GetString("G1ConfigHudDisplayModeLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigHudExistsLabel {
            get {
                return ResourceManager.GetString("G1ConfigHudExistsLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigHudSettingsDescription {
            get {
                return ResourceManager.GetString("G1ConfigHudSettingsDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigHudSettingsHeader {
            get {
                return ResourceManager.GetString("G1ConfigHudSettingsHeader", resourceCulture);
            }
        }
        
        internal static string G1ConfigLowPressureSoundStateDescription {
            get {
                return ResourceManager.GetString("G1ConfigLowPressureSoundStateDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigLowPressureSoundStateLabel {
            get {
                return ResourceManager.GetString("G1ConfigLowPressureSoundStateLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigLowPressureThresholdDescription {
            get {
                return ResourceManager.GetString("G1ConfigLowPressureThresholdDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigLowPressureThresholdLabel {
            get {
                return ResourceManager.GetString("G1ConfigLowPressureThresholdLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigMediumPressureSoundStateDescription {
            get {
                return ResourceManager.GetString("G1ConfigMediumPressureSoundStateDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigMediumPressureSoundStateLabel {
            get {
                return ResourceManager.GetString("G1ConfigMediumPressureSoundStateLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigMediumPressureSoundTypeDescription {
            get {
                return ResourceManager.GetString("G1ConfigMediumPressureSoundTypeDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigMediumPressureSoundTypeLabel {
            get {
                return ResourceManager.GetString("G1ConfigMediumPressureSoundTypeLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigMediumPressureThresholdDescription {
            get {
                return ResourceManager.GetString("G1ConfigMediumPressureThresholdDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigMediumPressureThresholdLabel {
            get {
                return ResourceManager.GetString("G1ConfigMediumPressureThresholdLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigName {
            get {
                return ResourceManager.GetString("G1ConfigName", resourceCulture);
            }
        }
        
        internal static string G1ConfigOverhaulAlarmStateDescription {
            get {
                return ResourceManager.GetString("G1ConfigOverhaulAlarmStateDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigOverhaulAlarmStateLabel {
            get {
                return ResourceManager.GetString("G1ConfigOverhaulAlarmStateLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigPagerStateDescription {
            get {
                return ResourceManager.GetString("G1ConfigPagerStateDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigPagerStateLabel {
            get {
                return ResourceManager.GetString("G1ConfigPagerStateLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigParAlarmDescription {
            get {
                return ResourceManager.GetString("G1ConfigParAlarmDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigParAlarmLabel {
            get {
                return ResourceManager.GetString("G1ConfigParAlarmLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigPressureDropAlarmDescription {
            get {
                return ResourceManager.GetString("G1ConfigPressureDropAlarmDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigPressureDropLabel {
            get {
                return ResourceManager.GetString("G1ConfigPressureDropLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigPressureLightDescription {
            get {
                return ResourceManager.GetString("G1ConfigPressureLightDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigPressureLightLabel {
            get {
                return ResourceManager.GetString("G1ConfigPressureLightLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigPressureLightThresholdDescription {
            get {
                return ResourceManager.GetString("G1ConfigPressureLightThresholdDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigPressureLightThresholdLabel {
            get {
                return ResourceManager.GetString("G1ConfigPressureLightThresholdLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigPressureTimeRemainingDescription {
            get {
                return ResourceManager.GetString("G1ConfigPressureTimeRemainingDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigPressureTimeRemainingLabel {
            get {
                return ResourceManager.GetString("G1ConfigPressureTimeRemainingLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigScreenContentDescription {
            get {
                return ResourceManager.GetString("G1ConfigScreenContentDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigScreenContentLabel {
            get {
                return ResourceManager.GetString("G1ConfigScreenContentLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigTagDurationDescription {
            get {
                return ResourceManager.GetString("G1ConfigTagDurationDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigTagDurationLabel {
            get {
                return ResourceManager.GetString("G1ConfigTagDurationLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigTagPurposeDescription {
            get {
                return ResourceManager.GetString("G1ConfigTagPurposeDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigTagPurposeLabel {
            get {
                return ResourceManager.GetString("G1ConfigTagPurposeLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigTagSettingsDescription {
            get {
                return ResourceManager.GetString("G1ConfigTagSettingsDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigTagSettingsHeader {
            get {
                return ResourceManager.GetString("G1ConfigTagSettingsHeader", resourceCulture);
            }
        }
        
        internal static string G1ConfigTagTypePriorityDescription {
            get {
                return ResourceManager.GetString("G1ConfigTagTypePriorityDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigTagTypePriorityLabel {
            get {
                return ResourceManager.GetString("G1ConfigTagTypePriorityLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigThermalAlarmDescription {
            get {
                return ResourceManager.GetString("G1ConfigThermalAlarmDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigThermalAlarmExists {
            get {
                return ResourceManager.GetString("G1ConfigThermalAlarmExists", resourceCulture);
            }
        }
        
        internal static string G1ConfigThermalAlarmSetpointDescription {
            get {
                return ResourceManager.GetString("G1ConfigThermalAlarmSetpointDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigThermalAlarmSetpointLabel {
            get {
                return ResourceManager.GetString("G1ConfigThermalAlarmSetpointLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigThermalAlarmStatusDescription {
            get {
                return ResourceManager.GetString("G1ConfigThermalAlarmStatusDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigThermalAlarmStatusLabel {
            get {
                return ResourceManager.GetString("G1ConfigThermalAlarmStatusLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicBacklightTiltDownBehaviorDescription {
            get {
                return ResourceManager.GetString("G1ConfigTicBacklightTiltDownBehaviorDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicBacklightTiltDownBehaviorLabel {
            get {
                return ResourceManager.GetString("G1ConfigTicBacklightTiltDownBehaviorLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicDefaultTurnOnDescription {
            get {
                return ResourceManager.GetString("G1ConfigTicDefaultTurnOnDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicDefaultTurnOnLabel {
            get {
                return ResourceManager.GetString("G1ConfigTicDefaultTurnOnLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicOverlayDescription {
            get {
                return ResourceManager.GetString("G1ConfigTicOverlayDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicOverlayLabel {
            get {
                return ResourceManager.GetString("G1ConfigTicOverlayLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicSettingsDescription {
            get {
                return ResourceManager.GetString("G1ConfigTicSettingsDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicSettingsHeader {
            get {
                return ResourceManager.GetString("G1ConfigTicSettingsHeader", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicThermographyInfoOverlayDescription {
            get {
                return ResourceManager.GetString("G1ConfigTicThermographyInfoOverlayDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicThermographyInfoOverlayLabel {
            get {
                return ResourceManager.GetString("G1ConfigTicThermographyInfoOverlayLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicThermographyInfoUnitsDescription {
            get {
                return ResourceManager.GetString("G1ConfigTicThermographyInfoUnitsDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicThermographyInfoUnitsLabel {
            get {
                return ResourceManager.GetString("G1ConfigTicThermographyInfoUnitsLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicUserPalette2Label {
            get {
                return ResourceManager.GetString("G1ConfigTicUserPalette2Label", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicUserPalette3Label {
            get {
                return ResourceManager.GetString("G1ConfigTicUserPalette3Label", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicUserPalette4Label {
            get {
                return ResourceManager.GetString("G1ConfigTicUserPalette4Label", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicUserPalette5Label {
            get {
                return ResourceManager.GetString("G1ConfigTicUserPalette5Label", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicUserPaletteDefaultDescription {
            get {
                return ResourceManager.GetString("G1ConfigTicUserPaletteDefaultDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicUserPaletteDefaultLabel {
            get {
                return ResourceManager.GetString("G1ConfigTicUserPaletteDefaultLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigTicUserPaletteXDescription {
            get {
                return ResourceManager.GetString("G1ConfigTicUserPaletteXDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigUiSettingsDescription {
            get {
                return ResourceManager.GetString("G1ConfigUiSettingsDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigUiSettingsHeader {
            get {
                return ResourceManager.GetString("G1ConfigUiSettingsHeader", resourceCulture);
            }
        }
        
        internal static string G1ConfigurationWrittenSuccessfullyMessage {
            get {
                return ResourceManager.GetString("G1ConfigurationWrittenSuccessfullyMessage", resourceCulture);
            }
        }
        
        internal static string G1ConfigVoiceAmpDescription {
            get {
                return ResourceManager.GetString("G1ConfigVoiceAmpDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigVoiceAmpLabel {
            get {
                return ResourceManager.GetString("G1ConfigVoiceAmpLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigVoiceAmpPreAlarmDescription {
            get {
                return ResourceManager.GetString("G1ConfigVoiceAmpPreAlarmDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigVoiceAmpPreAlarmLabel {
            get {
                return ResourceManager.GetString("G1ConfigVoiceAmpPreAlarmLabel", resourceCulture);
            }
        }
        
        internal static string G1ConfigVoiceSettingsDescription {
            get {
                return ResourceManager.GetString("G1ConfigVoiceSettingsDescription", resourceCulture);
            }
        }
        
        internal static string G1ConfigVoiceSettingsHeader {
            get {
                return ResourceManager.GetString("G1ConfigVoiceSettingsHeader", resourceCulture);
            }
        }
        
        internal static string G1ConfirmDeleteRecordHeader {
            get {
                return ResourceManager.GetString("G1ConfirmDeleteRecordHeader", resourceCulture);
            }
        }
        
        internal static string G1ConfirmDeleteRecordMessage {
            get {
                return ResourceManager.GetString("G1ConfirmDeleteRecordMessage", resourceCulture);
            }
        }
        
        internal static string G1ConnectedTagWriterDevice {
            get {
                return ResourceManager.GetString("G1ConnectedTagWriterDevice", resourceCulture);
            }
        }
        
        internal static string G1CopyTagDescriptionFinished {
            get {
                return ResourceManager.GetString("G1CopyTagDescriptionFinished", resourceCulture);
            }
        }
        
        internal static string G1CopyTagDescriptionRead {
            get {
                return ResourceManager.GetString("G1CopyTagDescriptionRead", resourceCulture);
            }
        }
        
        internal static string G1CopyTagDescriptionWriteBack {
            get {
                return ResourceManager.GetString("G1CopyTagDescriptionWriteBack", resourceCulture);
            }
        }
        
        internal static string G1CopyTagName {
            get {
                return ResourceManager.GetString("G1CopyTagName", resourceCulture);
            }
        }
        
        internal static string G1CopyTagNameCopyNew {
            get {
                return ResourceManager.GetString("G1CopyTagNameCopyNew", resourceCulture);
            }
        }
        
        internal static string G1CopyTagNameCopyRepeat {
            get {
                return ResourceManager.GetString("G1CopyTagNameCopyRepeat", resourceCulture);
            }
        }
        
        internal static string G1CopyTagNameRead {
            get {
                return ResourceManager.GetString("G1CopyTagNameRead", resourceCulture);
            }
        }
        
        internal static string G1CopyTagNameWriteBack {
            get {
                return ResourceManager.GetString("G1CopyTagNameWriteBack", resourceCulture);
            }
        }
        
        internal static string G1CopyTagStep1ReadIn {
            get {
                return ResourceManager.GetString("G1CopyTagStep1ReadIn", resourceCulture);
            }
        }
        
        internal static string G1CopyTagStep2WriteBack {
            get {
                return ResourceManager.GetString("G1CopyTagStep2WriteBack", resourceCulture);
            }
        }
        
        internal static string G1CopyTagStep3Finished {
            get {
                return ResourceManager.GetString("G1CopyTagStep3Finished", resourceCulture);
            }
        }
        
        internal static string G1DataLogCylinderSizeHeader {
            get {
                return ResourceManager.GetString("G1DataLogCylinderSizeHeader", resourceCulture);
            }
        }
        
        internal static string G1DataLogCylinderSizeNone {
            get {
                return ResourceManager.GetString("G1DataLogCylinderSizeNone", resourceCulture);
            }
        }
        
        internal static string G1DatalogEraseMessageCancelContent {
            get {
                return ResourceManager.GetString("G1DatalogEraseMessageCancelContent", resourceCulture);
            }
        }
        
        internal static string G1DatalogEraseMessageCancelHeader {
            get {
                return ResourceManager.GetString("G1DatalogEraseMessageCancelHeader", resourceCulture);
            }
        }
        
        internal static string G1DatalogEraseMessageContent {
            get {
                return ResourceManager.GetString("G1DatalogEraseMessageContent", resourceCulture);
            }
        }
        
        internal static string G1DatalogEraseMessageDownloadContent {
            get {
                return ResourceManager.GetString("G1DatalogEraseMessageDownloadContent", resourceCulture);
            }
        }
        
        internal static string G1DatalogEraseMessageDownloadHeader {
            get {
                return ResourceManager.GetString("G1DatalogEraseMessageDownloadHeader", resourceCulture);
            }
        }
        
        internal static string G1DatalogEraseMessageHeader {
            get {
                return ResourceManager.GetString("G1DatalogEraseMessageHeader", resourceCulture);
            }
        }
        
        internal static string G1DatalogEraseMessageProceedContent {
            get {
                return ResourceManager.GetString("G1DatalogEraseMessageProceedContent", resourceCulture);
            }
        }
        
        internal static string G1DatalogEraseMessageProceedHeader {
            get {
                return ResourceManager.GetString("G1DatalogEraseMessageProceedHeader", resourceCulture);
            }
        }
        
        internal static string G1DatalogSelectCylinderSizeDoNotShowAgain {
            get {
                return ResourceManager.GetString("G1DatalogSelectCylinderSizeDoNotShowAgain", resourceCulture);
            }
        }
        
        internal static string G1DatalogSelectCylinderSizeMessageContent {
            get {
                return ResourceManager.GetString("G1DatalogSelectCylinderSizeMessageContent", resourceCulture);
            }
        }
        
        internal static string G1DatalogSelectCylinderSizeMessageHeader {
            get {
                return ResourceManager.GetString("G1DatalogSelectCylinderSizeMessageHeader", resourceCulture);
            }
        }
        
        internal static string G1DepartmentExistsLabel {
            get {
                return ResourceManager.GetString("G1DepartmentExistsLabel", resourceCulture);
            }
        }
        
        internal static string G1DepartmentIdHelperText {
            get {
                return ResourceManager.GetString("G1DepartmentIdHelperText", resourceCulture);
            }
        }
        
        internal static string G1DepartmentIdLabel {
            get {
                return ResourceManager.GetString("G1DepartmentIdLabel", resourceCulture);
            }
        }
        
        internal static string G1DepartmentStationdIdHelperText {
            get {
                return ResourceManager.GetString("G1DepartmentStationdIdHelperText", resourceCulture);
            }
        }
        
        internal static string G1DepartmentStationIdLabel {
            get {
                return ResourceManager.GetString("G1DepartmentStationIdLabel", resourceCulture);
            }
        }
        
        internal static string G1DeviceInfo {
            get {
                return ResourceManager.GetString("G1DeviceInfo", resourceCulture);
            }
        }
        
        internal static string G1DeviceInfoFailed {
            get {
                return ResourceManager.GetString("G1DeviceInfoFailed", resourceCulture);
            }
        }
        
        internal static string G1DeviceInfoHardwareVersion {
            get {
                return ResourceManager.GetString("G1DeviceInfoHardwareVersion", resourceCulture);
            }
        }
    }
}
