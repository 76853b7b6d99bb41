namespace Elronex.AlphaControl.Properties {
    internal partial class Resources {
        
        internal static string TagWriterDeviceStatusBlockedBy {
            get {
                return ResourceManager.GetString("TagWriterDeviceStatusBlockedBy", resourceCulture);
            }
        }
        
        internal static string TagWriterDisconnected {
            get {
                return ResourceManager.GetString("TagWriterDisconnected", resourceCulture);
            }
        }
        
        internal static string TagWriterHeader {
            get {
                return ResourceManager.GetString("TagWriterHeader", resourceCulture);
            }
        }
        
        internal static string TallyUnknownTagMessage {
            get {
                return ResourceManager.GetString("TallyUnknownTagMessage", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmAltairBatteryLow {
            get {
                return ResourceManager.GetString("TelemetryAlarmAltairBatteryLow", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmAltairMotionOrInstantAlarm {
            get {
                return ResourceManager.GetString("TelemetryAlarmAltairMotionOrInstantAlarm", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmAltairPumpFailure {
            get {
                return ResourceManager.GetString("TelemetryAlarmAltairPumpFailure", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmAltairSensorHighAlarm {
            get {
                return ResourceManager.GetString("TelemetryAlarmAltairSensorHighAlarm", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmAltairSensorLowAlarm {
            get {
                return ResourceManager.GetString("TelemetryAlarmAltairSensorLowAlarm", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmAltairSensorSignalFailure {
            get {
                return ResourceManager.GetString("TelemetryAlarmAltairSensorSignalFailure", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmBaseBatteryLow {
            get {
                return ResourceManager.GetString("TelemetryAlarmBaseBatteryLow", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmBaseNetworkConnectionLost {
            get {
                return ResourceManager.GetString("TelemetryAlarmBaseNetworkConnectionLost", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmBaseSupplyVoltageLost {
            get {
                return ResourceManager.GetString("TelemetryAlarmBaseSupplyVoltageLost", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmBaseUsbConnectionLost {
            get {
                return ResourceManager.GetString("TelemetryAlarmBaseUsbConnectionLost", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmIcmBatteryLow {
            get {
                return ResourceManager.GetString("TelemetryAlarmIcmBatteryLow", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmIcmManual {
            get {
                return ResourceManager.GetString("TelemetryAlarmIcmManual", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmIcmNoMotion {
            get {
                return ResourceManager.GetString("TelemetryAlarmIcmNoMotion", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmIcmPressure {
            get {
                return ResourceManager.GetString("TelemetryAlarmIcmPressure", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmIcmRadioLinkLost {
            get {
                return ResourceManager.GetString("TelemetryAlarmIcmRadioLinkLost", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmIcmTemperature {
            get {
                return ResourceManager.GetString("TelemetryAlarmIcmTemperature", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmParTimerElapsed {
            get {
                return ResourceManager.GetString("TelemetryAlarmParTimerElapsed", resourceCulture);
            }
        }
        
        internal static string TelemetryAlarmsDismiss {
            get {
                return ResourceManager.GetString("TelemetryAlarmsDismiss", resourceCulture);
            }
        }
        
        internal static string TelemetryAltairNameCommon {
            get {
                return ResourceManager.GetString("TelemetryAltairNameCommon", resourceCulture);
            }
        }
        
        internal static string TelemetryAltairStateCalibrating {
            get {
                return ResourceManager.GetString("TelemetryAltairStateCalibrating", resourceCulture);
            }
        }
        
        internal static string TelemetryAltairStateConfigurationMissing {
            get {
                return ResourceManager.GetString("TelemetryAltairStateConfigurationMissing", resourceCulture);
            }
        }
        
        internal static string TelemetryAltairStateLost {
            get {
                return ResourceManager.GetString("TelemetryAltairStateLost", resourceCulture);
            }
        }
        
        internal static string TelemetryAltairStateMeasuring {
            get {
                return ResourceManager.GetString("TelemetryAltairStateMeasuring", resourceCulture);
            }
        }
        
        internal static string TelemetryAltairStateWarmUpMode {
            get {
                return ResourceManager.GetString("TelemetryAltairStateWarmUpMode", resourceCulture);
            }
        }
        
        internal static string TelemetryAppBarActions {
            get {
                return ResourceManager.GetString("TelemetryAppBarActions", resourceCulture);
            }
        }
        
        internal static string TelemetryBaseStationEditBaseStationName {
            get {
                return ResourceManager.GetString("TelemetryBaseStationEditBaseStationName", resourceCulture);
            }
        }
        
        internal static string TelemetryBaseStationEditComputerName {
            get {
                return ResourceManager.GetString("TelemetryBaseStationEditComputerName", resourceCulture);
            }
        }
        
        internal static string TelemetryBaseStationEditIsMonitored {
            get {
                return ResourceManager.GetString("TelemetryBaseStationEditIsMonitored", resourceCulture);
            }
        }
        
        internal static string TelemetryBaseStationEditTitleEdit {
            get {
                return ResourceManager.GetString("TelemetryBaseStationEditTitleEdit", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmDeleteIcmHeader {
            get {
                return ResourceManager.GetString("TelemetryConfirmDeleteIcmHeader", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmDeleteIcmMessage {
            get {
                return ResourceManager.GetString("TelemetryConfirmDeleteIcmMessage", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmDeleteSectorHeader {
            get {
                return ResourceManager.GetString("TelemetryConfirmDeleteSectorHeader", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmDeleteSectorMessage {
            get {
                return ResourceManager.GetString("TelemetryConfirmDeleteSectorMessage", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmDeleteTeamHeader {
            get {
                return ResourceManager.GetString("TelemetryConfirmDeleteTeamHeader", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmDeleteTeamMessage {
            get {
                return ResourceManager.GetString("TelemetryConfirmDeleteTeamMessage", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmEvacuateAllHeader {
            get {
                return ResourceManager.GetString("TelemetryConfirmEvacuateAllHeader", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmEvacuateAllMessage {
            get {
                return ResourceManager.GetString("TelemetryConfirmEvacuateAllMessage", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmEvacuateIcmHeader {
            get {
                return ResourceManager.GetString("TelemetryConfirmEvacuateIcmHeader", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmEvacuateIcmMessage {
            get {
                return ResourceManager.GetString("TelemetryConfirmEvacuateIcmMessage", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmEvacuateSectorHeader {
            get {
                return ResourceManager.GetString("TelemetryConfirmEvacuateSectorHeader", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmEvacuateSectorMessage {
            get {
                return ResourceManager.GetString("TelemetryConfirmEvacuateSectorMessage", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmEvacuateTeamHeader {
            get {
                return ResourceManager.GetString("TelemetryConfirmEvacuateTeamHeader", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmEvacuateTeamMessage {
            get {
                return ResourceManager.GetString("TelemetryConfirmEvacuateTeamMessage", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmStartManualPressureCalculationIcmHeader {
            get {
                return ResourceManager.GetString("TelemetryConfirmStartManualPressureCalculationIcmHeader", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmStartManualPressureCalculationIcmMessage {
            get {
                return ResourceManager.GetString("TelemetryConfirmStartManualPressureCalculationIcmMessage", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmStopManualPressureCalculationIcmHeader {
            get {
                return ResourceManager.GetString("TelemetryConfirmStopManualPressureCalculationIcmHeader", resourceCulture);
            }
        }
        
        internal static string TelemetryConfirmStopManualPressureCalculationIcmMessage {
            get {
                return ResourceManager.GetString("TelemetryConfirmStopManualPressureCalculationIcmMessage", resourceCulture);
            }
        }
        
        internal static string TelemetryContextAdd2ndManConnection {
            get {
                return ResourceManager.GetString("TelemetryContextAdd2ndManConnection", resourceCulture);
            }
        }
        
        internal static string TelemetryContextAdditionalDevices {
            get {
                return ResourceManager.GetString("TelemetryContextAdditionalDevices", resourceCulture);
            }
        }
        
        internal static string TelemetryContextAddPortable {
            get {
                return ResourceManager.GetString("TelemetryContextAddPortable", resourceCulture);
            }
        }
        
        internal static string TelemetryContextAddRespihood {
            get {
                return ResourceManager.GetString("TelemetryContextAddRespihood", resourceCulture);
            }
        }
        
        internal static string TelemetryContextAddThermalImagingCamera {
            get {
                return ResourceManager.GetString("TelemetryContextAddThermalImagingCamera", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemAttachBeeper {
            get {
                return ResourceManager.GetString("TelemetryContextItemAttachBeeper", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemDelete {
            get {
                return ResourceManager.GetString("TelemetryContextItemDelete", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemDetails {
            get {
                return ResourceManager.GetString("TelemetryContextItemDetails", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemEdit {
            get {
                return ResourceManager.GetString("TelemetryContextItemEdit", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemEditCurrentPressure {
            get {
                return ResourceManager.GetString("TelemetryContextItemEditCurrentPressure", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemEditPerson {
            get {
                return ResourceManager.GetString("TelemetryContextItemEditPerson", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemEditSector {
            get {
                return ResourceManager.GetString("TelemetryContextItemEditSector", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemEditTeam {
            get {
                return ResourceManager.GetString("TelemetryContextItemEditTeam", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemEvacuate {
            get {
                return ResourceManager.GetString("TelemetryContextItemEvacuate", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemEvacuateConfirm {
            get {
                return ResourceManager.GetString("TelemetryContextItemEvacuateConfirm", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemEvacuateReset {
            get {
                return ResourceManager.GetString("TelemetryContextItemEvacuateReset", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemGasValues {
            get {
                return ResourceManager.GetString("TelemetryContextItemGasValues", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemIncidentStatus {
            get {
                return ResourceManager.GetString("TelemetryContextItemIncidentStatus", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemIncidentStatusActivated {
            get {
                return ResourceManager.GetString("TelemetryContextItemIncidentStatusActivated", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemIncidentStatusBreathing {
            get {
                return ResourceManager.GetString("TelemetryContextItemIncidentStatusBreathing", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemIncidentStatusFinished {
            get {
                return ResourceManager.GetString("TelemetryContextItemIncidentStatusFinished", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemIncidentStatusOnLocation {
            get {
                return ResourceManager.GetString("TelemetryContextItemIncidentStatusOnLocation", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemIncidentStatusReset {
            get {
                return ResourceManager.GetString("TelemetryContextItemIncidentStatusReset", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemIncidentStatusRetreat {
            get {
                return ResourceManager.GetString("TelemetryContextItemIncidentStatusRetreat", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemMark {
            get {
                return ResourceManager.GetString("TelemetryContextItemMark", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemMoveTo {
            get {
                return ResourceManager.GetString("TelemetryContextItemMoveTo", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemMoveToSector {
            get {
                return ResourceManager.GetString("TelemetryContextItemMoveToSector", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemMoveToTeam {
            get {
                return ResourceManager.GetString("TelemetryContextItemMoveToTeam", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemStartManualPressureCalculation {
            get {
                return ResourceManager.GetString("TelemetryContextItemStartManualPressureCalculation", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemStopManualPressureCalculation {
            get {
                return ResourceManager.GetString("TelemetryContextItemStopManualPressureCalculation", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemTeamMembers {
            get {
                return ResourceManager.GetString("TelemetryContextItemTeamMembers", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemTeamProperties {
            get {
                return ResourceManager.GetString("TelemetryContextItemTeamProperties", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemTeamTimer {
            get {
                return ResourceManager.GetString("TelemetryContextItemTeamTimer", resourceCulture);
            }
        }
        
        internal static string TelemetryContextItemUnmark {
            get {
                return ResourceManager.GetString("TelemetryContextItemUnmark", resourceCulture);
            }
        }
        
        internal static string TelemetryCylinderHighPressure {
            get {
                return ResourceManager.GetString("TelemetryCylinderHighPressure", resourceCulture);
            }
        }
        
        internal static string TelemetryCylinderLowPressure {
            get {
                return ResourceManager.GetString("TelemetryCylinderLowPressure", resourceCulture);
            }
        }
        
        internal static string TelemetryCylinderMediumPressure {
            get {
                return ResourceManager.GetString("TelemetryCylinderMediumPressure", resourceCulture);
            }
        }
        
        internal static string TelemetryCylinderUnknown {
            get {
                return ResourceManager.GetString("TelemetryCylinderUnknown", resourceCulture);
            }
        }
        
        internal static string TelemetryEditButtonAccept {
            get {
                return ResourceManager.GetString("TelemetryEditButtonAccept", resourceCulture);
            }
        }
        
        internal static string TelemetryEvacuateAll {
            get {
                return ResourceManager.GetString("TelemetryEvacuateAll", resourceCulture);
            }
        }
        
        internal static string TelemetryFilterBaseStationCustom {
            get {
                return ResourceManager.GetString("TelemetryFilterBaseStationCustom", resourceCulture);
            }
        }
        
        internal static string TelemetryFilterBaseStationCustomSelectAll {
            get {
                return ResourceManager.GetString("TelemetryFilterBaseStationCustomSelectAll", resourceCulture);
            }
        }
        
        internal static string TelemetryFilterBaseStationLocalDevices {
            get {
                return ResourceManager.GetString("TelemetryFilterBaseStationLocalDevices", resourceCulture);
            }
        }
        
        internal static string TelemetryFilterGlobalInfo {
            get {
                return ResourceManager.GetString("TelemetryFilterGlobalInfo", resourceCulture);
            }
        }
        
        internal static string TelemetryFilterGlobalSupervisor {
            get {
                return ResourceManager.GetString("TelemetryFilterGlobalSupervisor", resourceCulture);
            }
        }
        
        internal static string TelemetryFilterHeader {
            get {
                return ResourceManager.GetString("TelemetryFilterHeader", resourceCulture);
            }
        }
        
        internal static string TelemetryFilterSectionCustomSelectAll {
            get {
                return ResourceManager.GetString("TelemetryFilterSectionCustomSelectAll", resourceCulture);
            }
        }
        
        internal static string TelemetryFilterTypeBaseStations {
            get {
                return ResourceManager.GetString("TelemetryFilterTypeBaseStations", resourceCulture);
            }
        }
        
        internal static string TelemetryFilterTypeGlobal {
            get {
                return ResourceManager.GetString("TelemetryFilterTypeGlobal", resourceCulture);
            }
        }
        
        internal static string TelemetryFilterTypeSectors {
            get {
                return ResourceManager.GetString("TelemetryFilterTypeSectors", resourceCulture);
            }
        }
        
        internal static string TelemetryGroupDescriptionIncidentStatusActivated {
            get {
                return ResourceManager.GetString("TelemetryGroupDescriptionIncidentStatusActivated", resourceCulture);
            }
        }
        
        internal static string TelemetryGroupDescriptionIncidentStatusBreathing {
            get {
                return ResourceManager.GetString("TelemetryGroupDescriptionIncidentStatusBreathing", resourceCulture);
            }
        }
        
        internal static string TelemetryGroupDescriptionIncidentStatusFinished {
            get {
                return ResourceManager.GetString("TelemetryGroupDescriptionIncidentStatusFinished", resourceCulture);
            }
        }
        
        internal static string TelemetryGroupDescriptionIncidentStatusNone {
            get {
                return ResourceManager.GetString("TelemetryGroupDescriptionIncidentStatusNone", resourceCulture);
            }
        }
        
        internal static string TelemetryGroupDescriptionIncidentStatusOnLocation {
            get {
                return ResourceManager.GetString("TelemetryGroupDescriptionIncidentStatusOnLocation", resourceCulture);
            }
        }
        
        internal static string TelemetryGroupDescriptionIncidentStatusRetreat {
            get {
                return ResourceManager.GetString("TelemetryGroupDescriptionIncidentStatusRetreat", resourceCulture);
            }
        }
        
        internal static string TelemetryGroupDescriptionPressureTypeBad {
            get {
                return ResourceManager.GetString("TelemetryGroupDescriptionPressureTypeBad", resourceCulture);
            }
        }
        
        internal static string TelemetryGroupDescriptionPressureTypeGood {
            get {
                return ResourceManager.GetString("TelemetryGroupDescriptionPressureTypeGood", resourceCulture);
            }
        }
        
        internal static string TelemetryGroupDescriptionPressureTypeMedium {
            get {
                return ResourceManager.GetString("TelemetryGroupDescriptionPressureTypeMedium", resourceCulture);
            }
        }
        
        internal static string TelemetryHeadline_AlphaBaseView {
            get {
                return ResourceManager.GetString("TelemetryHeadline_AlphaBaseView", resourceCulture);
            }
        }
        
        internal static string TelemetryHeadline_HoldingBin {
            get {
                return ResourceManager.GetString("TelemetryHeadline_HoldingBin", resourceCulture);
            }
        }
        
        internal static string TelemetryHeadline_HoldingBin_ByPressure {
            get {
                return ResourceManager.GetString("TelemetryHeadline_HoldingBin_ByPressure", resourceCulture);
            }
        }
        
        internal static string TelemetryHeadline_HoldingBin_ByStatus {
            get {
                return ResourceManager.GetString("TelemetryHeadline_HoldingBin_ByStatus", resourceCulture);
            }
        }
        
        internal static string TelemetryHeadline_SectorView {
            get {
                return ResourceManager.GetString("TelemetryHeadline_SectorView", resourceCulture);
            }
        }
        
        internal static string TelemetryHeadline_TeamDetailsView {
            get {
                return ResourceManager.GetString("TelemetryHeadline_TeamDetailsView", resourceCulture);
            }
        }
        
        internal static string TelemetryHeadline_TeamDetailsView_ByPressure {
            get {
                return ResourceManager.GetString("TelemetryHeadline_TeamDetailsView_ByPressure", resourceCulture);
            }
        }
        
        internal static string TelemetryHeadline_TeamDetailsView_ByStatus {
            get {
                return ResourceManager.GetString("TelemetryHeadline_TeamDetailsView_ByStatus", resourceCulture);
            }
        }
        
        internal static string TelemetryHeadline_TeamView {
            get {
                return ResourceManager.GetString("TelemetryHeadline_TeamView", resourceCulture);
            }
        }
        
        internal static string TelemetryHeadline_TeamView_ByPressure {
            get {
                return ResourceManager.GetString("TelemetryHeadline_TeamView_ByPressure", resourceCulture);
            }
        }
        
        internal static string TelemetryHeadline_TeamView_ByStatus {
            get {
                return ResourceManager.GetString("TelemetryHeadline_TeamView_ByStatus", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentData {
            get {
                return ResourceManager.GetString("TelemetryIncidentData", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataAlarmKeywordsWatermark {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataAlarmKeywordsWatermark", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataButtonAccept {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataButtonAccept", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataCCNumberWatermark {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataCCNumberWatermark", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataCommentsWatermark {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataCommentsWatermark", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataDate {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataDate", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataDay {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataDay", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataDays {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataDays", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataHeader {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataHeader", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataHour {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataHour", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataHours {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataHours", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataIncidentNumberWatermark {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataIncidentNumberWatermark", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataIncidentSectionWatermark {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataIncidentSectionWatermark", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataLength {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataLength", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataMinute {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataMinute", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataMinutes {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataMinutes", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataNotRunning {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataNotRunning", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataTime {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataTime", resourceCulture);
            }
        }
        
        internal static string TelemetryIncidentDataWaitForRunningIncident {
            get {
                return ResourceManager.GetString("TelemetryIncidentDataWaitForRunningIncident", resourceCulture);
            }
        }
        
        internal static string TelemetryMissionChemicalProtectionSuit {
            get {
                return ResourceManager.GetString("TelemetryMissionChemicalProtectionSuit", resourceCulture);
            }
        }
        
        internal static string TelemetryMissionFireFighting {
            get {
                return ResourceManager.GetString("TelemetryMissionFireFighting", resourceCulture);
            }
        }
        
        internal static string TelemetryMissionSafetyTeam {
            get {
                return ResourceManager.GetString("TelemetryMissionSafetyTeam", resourceCulture);
            }
        }
        
        internal static string TelemetryMissionSearchAndRescue {
            get {
                return ResourceManager.GetString("TelemetryMissionSearchAndRescue", resourceCulture);
            }
        }
        
        internal static string TelemetryNameExists {
            get {
                return ResourceManager.GetString("TelemetryNameExists", resourceCulture);
            }
        }
        
        internal static string TelemetryNoIcmsAddTeamLink {
            get {
                return ResourceManager.GetString("TelemetryNoIcmsAddTeamLink", resourceCulture);
            }
        }
        
        internal static string TelemetryNoIcmsBasic {
            get {
                return ResourceManager.GetString("TelemetryNoIcmsBasic", resourceCulture);
            }
        }
        
        internal static string TelemetryNoIcmsPro {
            get {
                return ResourceManager.GetString("TelemetryNoIcmsPro", resourceCulture);
            }
        }
        
        internal static string TelemetryNoSectors {
            get {
                return ResourceManager.GetString("TelemetryNoSectors", resourceCulture);
            }
        }
        
        internal static string TelemetryNoSectorsAddSectorLink {
            get {
                return ResourceManager.GetString("TelemetryNoSectorsAddSectorLink", resourceCulture);
            }
        }
        
        internal static string TelemetryParTimerHeader {
            get {
                return ResourceManager.GetString("TelemetryParTimerHeader", resourceCulture);
            }
        }
        
        internal static string TelemetryParTimerNameGlobal {
            get {
                return ResourceManager.GetString("TelemetryParTimerNameGlobal", resourceCulture);
            }
        }
        
        internal static string TelemetryPendingAlphaScoutsHeader {
            get {
                return ResourceManager.GetString("TelemetryPendingAlphaScoutsHeader", resourceCulture);
            }
        }
        
        internal static string TelemetryPendingAlphaScoutsMultiple {
            get {
                return ResourceManager.GetString("TelemetryPendingAlphaScoutsMultiple", resourceCulture);
            }
        }
        
        internal static string TelemetryPendingAlphaScoutsSingle {
            get {
                return ResourceManager.GetString("TelemetryPendingAlphaScoutsSingle", resourceCulture);
            }
        }
        
        internal static string TelemetryPersonAdd {
            get {
                return ResourceManager.GetString("TelemetryPersonAdd", resourceCulture);
            }
        }
        
        internal static string TelemetryPersonDefaultName {
            get {
                return ResourceManager.GetString("TelemetryPersonDefaultName", resourceCulture);
            }
        }
        
        internal static string TelemetryPersonEditCurrentPressureWatermark {
            get {
                return ResourceManager.GetString("TelemetryPersonEditCurrentPressureWatermark", resourceCulture);
            }
        }
        
        internal static string TelemetryPersonEditPersonNameWatermark {
            get {
                return ResourceManager.GetString("TelemetryPersonEditPersonNameWatermark", resourceCulture);
            }
        }
        
        internal static string TelemetryPersonEditTeamNameWatermark {
            get {
                return ResourceManager.GetString("TelemetryPersonEditTeamNameWatermark", resourceCulture);
            }
        }
        
        internal static string TelemetryPersonEditTitleEdit {
            get {
                return ResourceManager.GetString("TelemetryPersonEditTitleEdit", resourceCulture);
            }
        }
        
        internal static string TelemetryPersonEditTitleNew {
            get {
                return ResourceManager.GetString("TelemetryPersonEditTitleNew", resourceCulture);
            }
        }
        
        internal static string TelemetryPersonsSelectAtLeastOne {
            get {
                return ResourceManager.GetString("TelemetryPersonsSelectAtLeastOne", resourceCulture);
            }
        }
        
        internal static string TelemetryReminderMinutesMultiple {
            get {
                return ResourceManager.GetString("TelemetryReminderMinutesMultiple", resourceCulture);
            }
        }
        
        internal static string TelemetryReminderMinutesSingle {
            get {
                return ResourceManager.GetString("TelemetryReminderMinutesSingle", resourceCulture);
            }
        }
        
        internal static string TelemetryReplayBackward {
            get {
                return ResourceManager.GetString("TelemetryReplayBackward", resourceCulture);
            }
        }
        
        internal static string TelemetryReplayDuration {
            get {
                return ResourceManager.GetString("TelemetryReplayDuration", resourceCulture);
            }
        }
        
        internal static string TelemetryReplayForeward {
            get {
                return ResourceManager.GetString("TelemetryReplayForeward", resourceCulture);
            }
        }
        
        internal static string TelemetryReplayPause {
            get {
                return ResourceManager.GetString("TelemetryReplayPause", resourceCulture);
            }
        }
        
        internal static string TelemetryReplayPlay {
            get {
                return ResourceManager.GetString("TelemetryReplayPlay", resourceCulture);
            }
        }
        
        internal static string TelemetryReplayStop {
            get {
                return ResourceManager.GetString("TelemetryReplayStop", resourceCulture);
            }
        }
        
        internal static string TelemetrySearchWatermark {
            get {
                return ResourceManager.GetString("TelemetrySearchWatermark", resourceCulture);
            }
        }
        
        internal static string TelemetrySectorAdd {
            get {
                return ResourceManager.GetString("TelemetrySectorAdd", resourceCulture);
            }
        }
        
        internal static string TelemetrySectorDefaultName {
            get {
                return ResourceManager.GetString("TelemetrySectorDefaultName", resourceCulture);
            }
        }
        
        internal static string TelemetrySectorEditButtonAddTeams {
            get {
                return ResourceManager.GetString("TelemetrySectorEditButtonAddTeams", resourceCulture);
            }
        }
        
        internal static string TelemetrySectorEditButtonManageTeams {
            get {
                return ResourceManager.GetString("TelemetrySectorEditButtonManageTeams", resourceCulture);
            }
        }
        
        internal static string TelemetrySectorEditSectorName {
            get {
                return ResourceManager.GetString("TelemetrySectorEditSectorName", resourceCulture);
            }
        }
        
        internal static string TelemetrySectorEditSectorNameWatermark {
            get {
                return ResourceManager.GetString("TelemetrySectorEditSectorNameWatermark", resourceCulture);
            }
        }
        
        internal static string TelemetrySectorEditTitleEdit {
            get {
                return ResourceManager.GetString("TelemetrySectorEditTitleEdit", resourceCulture);
            }
        }
        
        internal static string TelemetrySectorEditTitleNew {
            get {
                return ResourceManager.GetString("TelemetrySectorEditTitleNew", resourceCulture);
            }
        }
        
        internal static string TelemetrySectorNameExists {
            get {
                return ResourceManager.GetString("TelemetrySectorNameExists", resourceCulture);
            }
        }
    }
}
