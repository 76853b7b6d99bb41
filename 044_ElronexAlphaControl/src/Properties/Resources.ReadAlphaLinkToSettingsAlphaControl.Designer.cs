namespace Elronex.AlphaControl.Properties {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    internal partial class Resources {

        internal static string ReadAlphaLinkButtonM7 {
            get {
                return ResourceManager.GetString("ReadAlphaLinkButtonM7", resourceCulture);
            }
        }

        internal static string ReadAlphaTagButton {
            get {
                return ResourceManager.GetString("ReadAlphaTagButton", resourceCulture);
            }
        }

        internal static string ReadAssetTagButton {
            get {
                return ResourceManager.GetString("ReadAssetTagButton", resourceCulture);
            }
        }

        internal static string ReadG1ConfigurationButton {
            get {
                return ResourceManager.GetString("ReadG1ConfigurationButton", resourceCulture);
            }
        }

        internal static string ReadG1TagButton {
            get {
                return ResourceManager.GetString("ReadG1TagButton", resourceCulture);
            }
        }

        internal static string ReadM1ConfigurationButton {
            get {
                return ResourceManager.GetString("ReadM1ConfigurationButton", resourceCulture);
            }
        }

        internal static string ReadM1TagButton {
            get {
                return ResourceManager.GetString("ReadM1TagButton", resourceCulture);
            }
        }

        internal static string ReadSlsButton {
            get {
                return ResourceManager.GetString("ReadSlsButton", resourceCulture);
            }
        }

        internal static string RefreshTagWriterDeviceList {
            get {
                return ResourceManager.GetString("RefreshTagWriterDeviceList", resourceCulture);
            }
        }

        internal static string RemainingTimeDef_TILL_EMPTY_CYLINDER {
            get {
                return ResourceManager.GetString("RemainingTimeDef_TILL_EMPTY_CYLINDER", resourceCulture);
            }
        }

        internal static string RemainingTimeDef_TILL_PRESSURE_ALARM {
            get {
                return ResourceManager.GetString("RemainingTimeDef_TILL_PRESSURE_ALARM", resourceCulture);
            }
        }

        internal static string ReplayHeader {
            get {
                return ResourceManager.GetString("ReplayHeader", resourceCulture);
            }
        }

        internal static string ReplayIncidentOf {
            get {
                return ResourceManager.GetString("ReplayIncidentOf", resourceCulture);
            }
        }

        internal static string ReplaySelectAvailableReplay {
            get {
                return ResourceManager.GetString("ReplaySelectAvailableReplay", resourceCulture);
            }
        }

        internal static string ReplaySelectNoReplays {
            get {
                return ResourceManager.GetString("ReplaySelectNoReplays", resourceCulture);
            }
        }

        internal static string ReplaySubHeader {
            get {
                return ResourceManager.GetString("ReplaySubHeader", resourceCulture);
            }
        }

        internal static string ReportingDatalogDateLoaded {
            get {
                return ResourceManager.GetString("ReportingDatalogDateLoaded", resourceCulture);
            }
        }

        internal static string ReportingDatalogSerialNumber {
            get {
                return ResourceManager.GetString("ReportingDatalogSerialNumber", resourceCulture);
            }
        }

        internal static string ReportingDatalogType {
            get {
                return ResourceManager.GetString("ReportingDatalogType", resourceCulture);
            }
        }

        internal static string ReportingIncidentListDuration {
            get {
                return ResourceManager.GetString("ReportingIncidentListDuration", resourceCulture);
            }
        }

        internal static string ReportingIncidentListEndDate {
            get {
                return ResourceManager.GetString("ReportingIncidentListEndDate", resourceCulture);
            }
        }

        internal static string ReportingIncidentListKeywords {
            get {
                return ResourceManager.GetString("ReportingIncidentListKeywords", resourceCulture);
            }
        }

        internal static string ReportingIncidentListLocation {
            get {
                return ResourceManager.GetString("ReportingIncidentListLocation", resourceCulture);
            }
        }

        internal static string ReportingIncidentListStartDate {
            get {
                return ResourceManager.GetString("ReportingIncidentListStartDate", resourceCulture);
            }
        }

        internal static string ReportsHeader {
            get {
                return ResourceManager.GetString("ReportsHeader", resourceCulture);
            }
        }

        internal static string ReportsSubHeader {
            get {
                return ResourceManager.GetString("ReportsSubHeader", resourceCulture);
            }
        }

        internal static string ResetAlphaScoutButton {
            get {
                return ResourceManager.GetString("ResetAlphaScoutButton", resourceCulture);
            }
        }

        internal static string ResetAlphaScoutResponse {
            get {
                return ResourceManager.GetString("ResetAlphaScoutResponse", resourceCulture);
            }
        }

        internal static string ResetAlphaTagButton {
            get {
                return ResourceManager.GetString("ResetAlphaTagButton", resourceCulture);
            }
        }

        internal static string ResetG1TagButton {
            get {
                return ResourceManager.GetString("ResetG1TagButton", resourceCulture);
            }
        }

        internal static string ResetM1TagButton {
            get {
                return ResourceManager.GetString("ResetM1TagButton", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_AIRCRAFT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_AIRCRAFT", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_AIRCRAFT_FIXED_WING_TANKER {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_AIRCRAFT_FIXED_WING_TANKER", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_AIRCRAFT_OTHER {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_AIRCRAFT_OTHER", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_ALS_UNIT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_ALS_UNIT", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_ARFF {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_ARFF", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_BLS_UNIT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_BLS_UNIT", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_BOAT_NO_PUMP {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_BOAT_NO_PUMP", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_BREATHING_APPARATUS_SUPPORT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_BREATHING_APPARATUS_SUPPORT", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_BRUSH_TRUCK {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_BRUSH_TRUCK", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_CHIEF_OFFICER_CAR {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_CHIEF_OFFICER_CAR", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_DOZER_OR_PLOW {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_DOZER_OR_PLOW", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_ENGINE {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_ENGINE", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_FIRE_BOAT_WITH_PUMP {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_FIRE_BOAT_WITH_PUMP", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_GROUND_FIRE_SUPPRESSION {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_GROUND_FIRE_SUPPRESSION", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_GROUND_FIRE_SUPPRESSION_OTHER {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_GROUND_FIRE_SUPPRESSION_OTHER", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_HAZMAT_UNIT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_HAZMAT_UNIT", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_HEAVY_GROUND_EQUIPMENT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_HEAVY_GROUND_EQUIPMENT", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_HEAVY_GROUND_EQUIPMENT_OTHER {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_HEAVY_GROUND_EQUIPMENT_OTHER", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_HELICOPTER {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_HELICOPTER", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_HELITANKER {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_HELITANKER", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_HIGH_ANGLE_RESCUE_UNIT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_HIGH_ANGLE_RESCUE_UNIT", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_LIGHT_AND_AIR_UNIT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_LIGHT_AND_AIR_UNIT", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_MARINE_EQUIPMENT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_MARINE_EQUIPMENT", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_MARINE_EQUIPMENT_OTHER {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_MARINE_EQUIPMENT_OTHER", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_MEDICAL_AND_RESCUE_UNIT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_MEDICAL_AND_RESCUE_UNIT", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_MEDICAL_AND_RESCUE_UNIT_OTHER {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_MEDICAL_AND_RESCUE_UNIT_OTHER", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_MOBILE_COMMAND_POST {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_MOBILE_COMMAND_POST", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_OTHER {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_OTHER", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_OTHER_APPARATUS_OR_RESOURCE {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_OTHER_APPARATUS_OR_RESOURCE", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_PRIVATELY_OWNED_VEHICLE {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_PRIVATELY_OWNED_VEHICLE", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_QUINT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_QUINT", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_RESCUE_UNIT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_RESCUE_UNIT", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_RESOURCE_NONE {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_RESOURCE_NONE", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_RESOURCE_UNDETERMINED {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_RESOURCE_UNDETERMINED", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_SUPPORT_APPARATUS_OTHER {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_SUPPORT_APPARATUS_OTHER", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_SUPPORT_EQUIPMENT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_SUPPORT_EQUIPMENT", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_TANKER_AND_PUMPER_COMBINATION {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_TANKER_AND_PUMPER_COMBINATION", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_TANKER_OR_TENDER {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_TANKER_OR_TENDER", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_TRACTOR {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_TRACTOR", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_TRUCK_OR_AERIAL {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_TRUCK_OR_AERIAL", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_TYPE_I_HAND_CREW {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_TYPE_I_HAND_CREW", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_TYPE_II_HAND_CREW {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_TYPE_II_HAND_CREW", resourceCulture);
            }
        }

        internal static string ResourceAssignmentTypes_URBAN_SEARCH_AND_RESCUE_UNIT {
            get {
                return ResourceManager.GetString("ResourceAssignmentTypes_URBAN_SEARCH_AND_RESCUE_UNIT", resourceCulture);
            }
        }

        internal static string SaveFilterDialogDescription {
            get {
                return ResourceManager.GetString("SaveFilterDialogDescription", resourceCulture);
            }
        }

        internal static string SaveFilterDialogDescriptionWatermark {
            get {
                return ResourceManager.GetString("SaveFilterDialogDescriptionWatermark", resourceCulture);
            }
        }

        internal static string SaveFilterDialogFilterName {
            get {
                return ResourceManager.GetString("SaveFilterDialogFilterName", resourceCulture);
            }
        }

        internal static string SaveFilterDialogFilterNameWatermark {
            get {
                return ResourceManager.GetString("SaveFilterDialogFilterNameWatermark", resourceCulture);
            }
        }

        internal static string SaveFilterDialogHeader {
            get {
                return ResourceManager.GetString("SaveFilterDialogHeader", resourceCulture);
            }
        }

        internal static string ScbaCheckProcedureDef_DURATION_15SEC_PRESSURE_DROP_2BAR_Bar {
            get {
                return ResourceManager.GetString("ScbaCheckProcedureDef_DURATION_15SEC_PRESSURE_DROP_2BAR_Bar", resourceCulture);
            }
        }

        internal static string ScbaCheckProcedureDef_DURATION_15SEC_PRESSURE_DROP_2BAR_MPa {
            get {
                return ResourceManager.GetString("ScbaCheckProcedureDef_DURATION_15SEC_PRESSURE_DROP_2BAR_MPa", resourceCulture);
            }
        }

        internal static string ScbaCheckProcedureDef_DURATION_30SEC_PRESSURE_DROP_4BAR_Bar {
            get {
                return ResourceManager.GetString("ScbaCheckProcedureDef_DURATION_30SEC_PRESSURE_DROP_4BAR_Bar", resourceCulture);
            }
        }

        internal static string ScbaCheckProcedureDef_DURATION_30SEC_PRESSURE_DROP_4BAR_MPa {
            get {
                return ResourceManager.GetString("ScbaCheckProcedureDef_DURATION_30SEC_PRESSURE_DROP_4BAR_MPa", resourceCulture);
            }
        }

        internal static string ScbaCheckProcedureDef_DURATION_45SEC_PRESSURE_DROP_6BAR_Bar {
            get {
                return ResourceManager.GetString("ScbaCheckProcedureDef_DURATION_45SEC_PRESSURE_DROP_6BAR_Bar", resourceCulture);
            }
        }

        internal static string ScbaCheckProcedureDef_DURATION_45SEC_PRESSURE_DROP_6BAR_MPa {
            get {
                return ResourceManager.GetString("ScbaCheckProcedureDef_DURATION_45SEC_PRESSURE_DROP_6BAR_MPa", resourceCulture);
            }
        }

        internal static string ScbaCheckProcedureDef_DURATION_60SEC_PRESSURE_DROP_10BAR_Bar {
            get {
                return ResourceManager.GetString("ScbaCheckProcedureDef_DURATION_60SEC_PRESSURE_DROP_10BAR_Bar", resourceCulture);
            }
        }

        internal static string ScbaCheckProcedureDef_DURATION_60SEC_PRESSURE_DROP_10BAR_MPa {
            get {
                return ResourceManager.GetString("ScbaCheckProcedureDef_DURATION_60SEC_PRESSURE_DROP_10BAR_MPa", resourceCulture);
            }
        }

        internal static string ScreenContent_SCREEN_PRESSURE_NONE {
            get {
                return ResourceManager.GetString("ScreenContent_SCREEN_PRESSURE_NONE", resourceCulture);
            }
        }

        internal static string ScreenContent_SCREEN_PRESSURE_TIMEONAIR {
            get {
                return ResourceManager.GetString("ScreenContent_SCREEN_PRESSURE_TIMEONAIR", resourceCulture);
            }
        }

        internal static string ScreenContent_SCREEN_PRESSURE_TIMEREMAINING {
            get {
                return ResourceManager.GetString("ScreenContent_SCREEN_PRESSURE_TIMEREMAINING", resourceCulture);
            }
        }

        internal static string ScreenContent_SCREEN_TIMEONAIR_NONE {
            get {
                return ResourceManager.GetString("ScreenContent_SCREEN_TIMEONAIR_NONE", resourceCulture);
            }
        }

        internal static string ScreenContent_SCREEN_TIMEONAIR_PRESSURE {
            get {
                return ResourceManager.GetString("ScreenContent_SCREEN_TIMEONAIR_PRESSURE", resourceCulture);
            }
        }

        internal static string ScreenContent_SCREEN_TIMEONAIR_TIMEREMAINING {
            get {
                return ResourceManager.GetString("ScreenContent_SCREEN_TIMEONAIR_TIMEREMAINING", resourceCulture);
            }
        }

        internal static string ScreenContent_SCREEN_TIMEREMAINING_NONE {
            get {
                return ResourceManager.GetString("ScreenContent_SCREEN_TIMEREMAINING_NONE", resourceCulture);
            }
        }

        internal static string ScreenContent_SCREEN_TIMEREMAINING_PRESSURE {
            get {
                return ResourceManager.GetString("ScreenContent_SCREEN_TIMEREMAINING_PRESSURE", resourceCulture);
            }
        }

        internal static string ScreenContent_SCREEN_TIMEREMAINING_TIMEONAIR {
            get {
                return ResourceManager.GetString("ScreenContent_SCREEN_TIMEREMAINING_TIMEONAIR", resourceCulture);
            }
        }

        internal static string Seat {
            get {
                return ResourceManager.GetString("Seat", resourceCulture);
            }
        }

        internal static string SecondsShort {
            get {
                return ResourceManager.GetString("SecondsShort", resourceCulture);
            }
        }

        internal static string SectorNoTeam {
            get {
                return ResourceManager.GetString("SectorNoTeam", resourceCulture);
            }
        }

        internal static string SectorWithdrawal {
            get {
                return ResourceManager.GetString("SectorWithdrawal", resourceCulture);
            }
        }

        internal static string SelectDevice {
            get {
                return ResourceManager.GetString("SelectDevice", resourceCulture);
            }
        }

        internal static string SelectReportExport {
            get {
                return ResourceManager.GetString("SelectReportExport", resourceCulture);
            }
        }

        internal static string SelectReportExportDialogHeader {
            get {
                return ResourceManager.GetString("SelectReportExportDialogHeader", resourceCulture);
            }
        }

        internal static string SelectReportExportDialogText {
            get {
                return ResourceManager.GetString("SelectReportExportDialogText", resourceCulture);
            }
        }

        internal static string SelectReportExportErrorHeader {
            get {
                return ResourceManager.GetString("SelectReportExportErrorHeader", resourceCulture);
            }
        }

        internal static string SelectReportHeader {
            get {
                return ResourceManager.GetString("SelectReportHeader", resourceCulture);
            }
        }

        internal static string SelectReportPrint {
            get {
                return ResourceManager.GetString("SelectReportPrint", resourceCulture);
            }
        }

        internal static string SelfTestAlphaScoutButton {
            get {
                return ResourceManager.GetString("SelfTestAlphaScoutButton", resourceCulture);
            }
        }

        internal static string SelfTestAlphaScoutResponse {
            get {
                return ResourceManager.GetString("SelfTestAlphaScoutResponse", resourceCulture);
            }
        }

        internal static string SettingsActivatedHeader {
            get {
                return ResourceManager.GetString("SettingsActivatedHeader", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAlarmBatteryAlarm {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAlarmBatteryAlarm", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAlarmLostLinkAlarm {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAlarmLostLinkAlarm", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAlarmManualAlarm {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAlarmManualAlarm", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAlarmMotionAlarm {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAlarmMotionAlarm", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAlarmPressureAlarm {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAlarmPressureAlarm", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAlarmRemainingTimeAlarm {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAlarmRemainingTimeAlarm", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAlarmSupplyVoltageAlarm {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAlarmSupplyVoltageAlarm", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAlarmTemperatureAlarm {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAlarmTemperatureAlarm", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAlarmTimerAlarm {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAlarmTimerAlarm", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAlarmTrigger {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAlarmTrigger", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAltair5AckReset {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAltair5AckReset", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAltair5Altair5Alarm {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAltair5Altair5Alarm", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAltair5Altair5Error {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAltair5Altair5Error", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlAutoCloseNotification {
            get {
                return ResourceManager.GetString("SettingsAlphaControlAutoCloseNotification", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlChooseSound {
            get {
                return ResourceManager.GetString("SettingsAlphaControlChooseSound", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonAdditionalDevices {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonAdditionalDevices", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonEvacuationOffHeader {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonEvacuationOffHeader", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonEvacuationOnHeader {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonEvacuationOnHeader", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonHeader {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonHeader", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonPressureDisplayUnit {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonPressureDisplayUnit", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonRadioLossHeader {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonRadioLossHeader", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonRadioLossPressureDrop {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonRadioLossPressureDrop", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonRadioLossThresholdValueForPressureAlarm {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonRadioLossThresholdValueForPressureAlarm", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonSinglePersonEvacuation {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonSinglePersonEvacuation", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonTelemetryHeaderPressureThreshold {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonTelemetryHeaderPressureThreshold", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonTelemetryLowPressureThreshold {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonTelemetryLowPressureThreshold", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonTelemetryMiddlePressureThreshold {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonTelemetryMiddlePressureThreshold", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonTemperatureDisplayUnit {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonTemperatureDisplayUnit", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonTimeAlarmMinuteForRemainingTimeAlarm {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonTimeAlarmMinuteForRemainingTimeAlarm", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonTimerDisplayType {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonTimerDisplayType", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonTimerDisplayTypeRemainingTime {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonTimerDisplayTypeRemainingTime", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonTimerDisplayTypeSinceStartedBreathing {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonTimerDisplayTypeSinceStartedBreathing", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCommonTimerDisplayTypeTimer {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCommonTimerDisplayTypeTimer", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCylinderDefaultsDescription {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCylinderDefaultsDescription", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCylinderDefaultsIsDefault {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCylinderDefaultsIsDefault", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCylinderDefaultsPressure {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCylinderDefaultsPressure", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCylinderDefaultsPressureDrop {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCylinderDefaultsPressureDrop", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlCylinderDefaultsPressureZero {
            get {
                return ResourceManager.GetString("SettingsAlphaControlCylinderDefaultsPressureZero", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlDefaultG1CylinderSize {
            get {
                return ResourceManager.GetString("SettingsAlphaControlDefaultG1CylinderSize", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlDefaultG1CylinderSizeShowDialog {
            get {
                return ResourceManager.GetString("SettingsAlphaControlDefaultG1CylinderSizeShowDialog", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlGasDefaultsDecimals {
            get {
                return ResourceManager.GetString("SettingsAlphaControlGasDefaultsDecimals", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlGasDefaultsGasDimension {
            get {
                return ResourceManager.GetString("SettingsAlphaControlGasDefaultsGasDimension", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlGasDefaultsGasNumber {
            get {
                return ResourceManager.GetString("SettingsAlphaControlGasDefaultsGasNumber", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlGasDefaultsGasType {
            get {
                return ResourceManager.GetString("SettingsAlphaControlGasDefaultsGasType", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlGasDefaultsMultiplier {
            get {
                return ResourceManager.GetString("SettingsAlphaControlGasDefaultsMultiplier", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlGasDefaultsNumber {
            get {
                return ResourceManager.GetString("SettingsAlphaControlGasDefaultsNumber", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlGasDefaultsRangeMaximum {
            get {
                return ResourceManager.GetString("SettingsAlphaControlGasDefaultsRangeMaximum", resourceCulture);
            }
        }

        internal static string SettingsAlphaControlGasDefaultsRangeMinimum {
            get {
                return ResourceManager.GetString("SettingsAlphaControlGasDefaultsRangeMinimum", resourceCulture);
            }
        }
    }
}
