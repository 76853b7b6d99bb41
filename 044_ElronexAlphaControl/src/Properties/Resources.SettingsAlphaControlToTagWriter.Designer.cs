namespace Elronex.AlphaControl.Properties {
    internal partial class Resources {
        
        internal static string SettingsAlphaControlGasDefaultsSensorName {
            get {
                return ResourceManager.GetString("SettingsAlphaControlGasDefaultsSensorName", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlGasDefaultsShortName {
            get {
                return ResourceManager.GetString("SettingsAlphaControlGasDefaultsShortName", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlMenuAlarms {
            get {
                return ResourceManager.GetString("SettingsAlphaControlMenuAlarms", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlMenuAltair5 {
            get {
                return ResourceManager.GetString("SettingsAlphaControlMenuAltair5", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlMenuCommon {
            get {
                return ResourceManager.GetString("SettingsAlphaControlMenuCommon", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlMenuCylinderDefaults {
            get {
                return ResourceManager.GetString("SettingsAlphaControlMenuCylinderDefaults", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlMenuGasDefaults {
            get {
                return ResourceManager.GetString("SettingsAlphaControlMenuGasDefaults", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlMenuKeywords {
            get {
                return ResourceManager.GetString("SettingsAlphaControlMenuKeywords", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlMenuLevels {
            get {
                return ResourceManager.GetString("SettingsAlphaControlMenuLevels", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlMenuOrders {
            get {
                return ResourceManager.GetString("SettingsAlphaControlMenuOrders", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlMenuPeople {
            get {
                return ResourceManager.GetString("SettingsAlphaControlMenuPeople", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlMenuSectors {
            get {
                return ResourceManager.GetString("SettingsAlphaControlMenuSectors", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlMenuTeams {
            get {
                return ResourceManager.GetString("SettingsAlphaControlMenuTeams", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlNameOfKeyword {
            get {
                return ResourceManager.GetString("SettingsAlphaControlNameOfKeyword", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlNameOfLevel {
            get {
                return ResourceManager.GetString("SettingsAlphaControlNameOfLevel", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlNameOfOrder {
            get {
                return ResourceManager.GetString("SettingsAlphaControlNameOfOrder", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlNameOfPerson {
            get {
                return ResourceManager.GetString("SettingsAlphaControlNameOfPerson", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlNameOfSector {
            get {
                return ResourceManager.GetString("SettingsAlphaControlNameOfSector", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlNameOfTeam {
            get {
                return ResourceManager.GetString("SettingsAlphaControlNameOfTeam", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlPlaySound {
            get {
                return ResourceManager.GetString("SettingsAlphaControlPlaySound", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlPressureCompliance {
            get {
                return ResourceManager.GetString("SettingsAlphaControlPressureCompliance", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlPressureThresholdNfpaAlarm {
            get {
                return ResourceManager.GetString("SettingsAlphaControlPressureThresholdNfpaAlarm", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlShowNotification {
            get {
                return ResourceManager.GetString("SettingsAlphaControlShowNotification", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlSoundFileFilter {
            get {
                return ResourceManager.GetString("SettingsAlphaControlSoundFileFilter", resourceCulture);
            }
        }
        
        internal static string SettingsAlphaControlSoundPath {
            get {
                return ResourceManager.GetString("SettingsAlphaControlSoundPath", resourceCulture);
            }
        }
        
        internal static string SettingsDeactivatedHeader {
            get {
                return ResourceManager.GetString("SettingsDeactivatedHeader", resourceCulture);
            }
        }
        
        internal static string SettingsExportFileGasSettings {
            get {
                return ResourceManager.GetString("SettingsExportFileGasSettings", resourceCulture);
            }
        }
        
        internal static string SettingsGasSettings {
            get {
                return ResourceManager.GetString("SettingsGasSettings", resourceCulture);
            }
        }
        
        internal static string SettingsGeneralHeader {
            get {
                return ResourceManager.GetString("SettingsGeneralHeader", resourceCulture);
            }
        }
        
        internal static string SettingsGeneralMenuCommon {
            get {
                return ResourceManager.GetString("SettingsGeneralMenuCommon", resourceCulture);
            }
        }
        
        internal static string SettingsHeader {
            get {
                return ResourceManager.GetString("SettingsHeader", resourceCulture);
            }
        }
        
        internal static string SettingsImportFileGasSettings {
            get {
                return ResourceManager.GetString("SettingsImportFileGasSettings", resourceCulture);
            }
        }
        
        internal static string SettingsIncidentShortCheckActivationTime15Sec {
            get {
                return ResourceManager.GetString("SettingsIncidentShortCheckActivationTime15Sec", resourceCulture);
            }
        }
        
        internal static string SettingsIncidentShortCheckActivationTime30Sec {
            get {
                return ResourceManager.GetString("SettingsIncidentShortCheckActivationTime30Sec", resourceCulture);
            }
        }
        
        internal static string SettingsIncidentShortCheckActivationTime45Sec {
            get {
                return ResourceManager.GetString("SettingsIncidentShortCheckActivationTime45Sec", resourceCulture);
            }
        }
        
        internal static string SettingsIncidentShortCheckActivationTime60Sec {
            get {
                return ResourceManager.GetString("SettingsIncidentShortCheckActivationTime60Sec", resourceCulture);
            }
        }
        
        internal static string SettingsIncidentShortCheckActivationTimeDeactivated {
            get {
                return ResourceManager.GetString("SettingsIncidentShortCheckActivationTimeDeactivated", resourceCulture);
            }
        }
        
        internal static string SettingsMyAccount {
            get {
                return ResourceManager.GetString("SettingsMyAccount", resourceCulture);
            }
        }
        
        internal static string SettingsMyAccountChangePassword {
            get {
                return ResourceManager.GetString("SettingsMyAccountChangePassword", resourceCulture);
            }
        }
        
        internal static string SettingsMyAccountChangePasswordHeader {
            get {
                return ResourceManager.GetString("SettingsMyAccountChangePasswordHeader", resourceCulture);
            }
        }
        
        internal static string SettingsMyAccountChangePicture {
            get {
                return ResourceManager.GetString("SettingsMyAccountChangePicture", resourceCulture);
            }
        }
        
        internal static string SettingsMyAccountConfirmPassword {
            get {
                return ResourceManager.GetString("SettingsMyAccountConfirmPassword", resourceCulture);
            }
        }
        
        internal static string SettingsMyAccountNewPassword {
            get {
                return ResourceManager.GetString("SettingsMyAccountNewPassword", resourceCulture);
            }
        }
        
        internal static string SettingsMyAccountOptions {
            get {
                return ResourceManager.GetString("SettingsMyAccountOptions", resourceCulture);
            }
        }
        
        internal static string SettingsMyAccountRoles {
            get {
                return ResourceManager.GetString("SettingsMyAccountRoles", resourceCulture);
            }
        }
        
        internal static string SettingsNameAlreadyExists {
            get {
                return ResourceManager.GetString("SettingsNameAlreadyExists", resourceCulture);
            }
        }
        
        internal static string SettingsRolePermissions {
            get {
                return ResourceManager.GetString("SettingsRolePermissions", resourceCulture);
            }
        }
        
        internal static string SettingsSlsGaugeBacklight10Sec {
            get {
                return ResourceManager.GetString("SettingsSlsGaugeBacklight10Sec", resourceCulture);
            }
        }
        
        internal static string SettingsSlsGaugeBacklight15Sec {
            get {
                return ResourceManager.GetString("SettingsSlsGaugeBacklight15Sec", resourceCulture);
            }
        }
        
        internal static string SettingsSlsGaugeBacklight5Sec {
            get {
                return ResourceManager.GetString("SettingsSlsGaugeBacklight5Sec", resourceCulture);
            }
        }
        
        internal static string SettingsSlsGaugeBacklightAlwaysOn {
            get {
                return ResourceManager.GetString("SettingsSlsGaugeBacklightAlwaysOn", resourceCulture);
            }
        }
        
        internal static string SettingsSlsGaugeBacklightTimeout {
            get {
                return ResourceManager.GetString("SettingsSlsGaugeBacklightTimeout", resourceCulture);
            }
        }
        
        internal static string SettingsSlsIncidentShortCheck {
            get {
                return ResourceManager.GetString("SettingsSlsIncidentShortCheck", resourceCulture);
            }
        }
        
        internal static string SettingsSlsIncidentShortCheckActivationTime {
            get {
                return ResourceManager.GetString("SettingsSlsIncidentShortCheckActivationTime", resourceCulture);
            }
        }
        
        internal static string SettingsSlsIncidentShortCheckDuration {
            get {
                return ResourceManager.GetString("SettingsSlsIncidentShortCheckDuration", resourceCulture);
            }
        }
        
        internal static string SettingsSlsIncidentShortCheckMinPressureLevel {
            get {
                return ResourceManager.GetString("SettingsSlsIncidentShortCheckMinPressureLevel", resourceCulture);
            }
        }
        
        internal static string SettingsSlsLed {
            get {
                return ResourceManager.GetString("SettingsSlsLed", resourceCulture);
            }
        }
        
        internal static string SettingsSlsLedHighThreshold {
            get {
                return ResourceManager.GetString("SettingsSlsLedHighThreshold", resourceCulture);
            }
        }
        
        internal static string SettingsSlsLedMidThreshold {
            get {
                return ResourceManager.GetString("SettingsSlsLedMidThreshold", resourceCulture);
            }
        }
        
        internal static string SettingsSlsLedOffHeader {
            get {
                return ResourceManager.GetString("SettingsSlsLedOffHeader", resourceCulture);
            }
        }
        
        internal static string SettingsSlsLedOnHeader {
            get {
                return ResourceManager.GetString("SettingsSlsLedOnHeader", resourceCulture);
            }
        }
        
        internal static string SettingsSlsMotionDetection {
            get {
                return ResourceManager.GetString("SettingsSlsMotionDetection", resourceCulture);
            }
        }
        
        internal static string SettingsSlsMotionDetectionAlarmThreshold {
            get {
                return ResourceManager.GetString("SettingsSlsMotionDetectionAlarmThreshold", resourceCulture);
            }
        }
        
        internal static string SettingsSlsMotionDetectionFullAlarmThreshold {
            get {
                return ResourceManager.GetString("SettingsSlsMotionDetectionFullAlarmThreshold", resourceCulture);
            }
        }
        
        internal static string SettingsSlsMotionDetectionOffHeader {
            get {
                return ResourceManager.GetString("SettingsSlsMotionDetectionOffHeader", resourceCulture);
            }
        }
        
        internal static string SettingsSlsMotionDetectionOnHeader {
            get {
                return ResourceManager.GetString("SettingsSlsMotionDetectionOnHeader", resourceCulture);
            }
        }
        
        internal static string SettingsSlsMotionDetectionPreAlarmThreshold {
            get {
                return ResourceManager.GetString("SettingsSlsMotionDetectionPreAlarmThreshold", resourceCulture);
            }
        }
        
        internal static string SettingsSlsPressureWarnings {
            get {
                return ResourceManager.GetString("SettingsSlsPressureWarnings", resourceCulture);
            }
        }
        
        internal static string SettingsSlsPressureWarningsHighThreshold {
            get {
                return ResourceManager.GetString("SettingsSlsPressureWarningsHighThreshold", resourceCulture);
            }
        }
        
        internal static string SettingsSlsPressureWarningsMidThreshold {
            get {
                return ResourceManager.GetString("SettingsSlsPressureWarningsMidThreshold", resourceCulture);
            }
        }
        
        internal static string SettingsSlsPressureWarningsOffHeader {
            get {
                return ResourceManager.GetString("SettingsSlsPressureWarningsOffHeader", resourceCulture);
            }
        }
        
        internal static string SettingsSlsPressureWarningsOnHeader {
            get {
                return ResourceManager.GetString("SettingsSlsPressureWarningsOnHeader", resourceCulture);
            }
        }
        
        internal static string SettingsSubHeader {
            get {
                return ResourceManager.GetString("SettingsSubHeader", resourceCulture);
            }
        }
        
        internal static string SettingsSystemAlphaServiceInfo {
            get {
                return ResourceManager.GetString("SettingsSystemAlphaServiceInfo", resourceCulture);
            }
        }
        
        internal static string SettingsSystemHeader {
            get {
                return ResourceManager.GetString("SettingsSystemHeader", resourceCulture);
            }
        }
        
        internal static string SettingsSystemLicenseHeader {
            get {
                return ResourceManager.GetString("SettingsSystemLicenseHeader", resourceCulture);
            }
        }
        
        internal static string SettingsSystemLicenseInfoEvaluationMulti {
            get {
                return ResourceManager.GetString("SettingsSystemLicenseInfoEvaluationMulti", resourceCulture);
            }
        }
        
        internal static string SettingsSystemLicenseInfoEvaluationSingle {
            get {
                return ResourceManager.GetString("SettingsSystemLicenseInfoEvaluationSingle", resourceCulture);
            }
        }
        
        internal static string SettingsSystemLicenseInfoExpired {
            get {
                return ResourceManager.GetString("SettingsSystemLicenseInfoExpired", resourceCulture);
            }
        }
        
        internal static string SettingsSystemLicenseInfoRegistered {
            get {
                return ResourceManager.GetString("SettingsSystemLicenseInfoRegistered", resourceCulture);
            }
        }
        
        internal static string SettingsSystemLicenseKey {
            get {
                return ResourceManager.GetString("SettingsSystemLicenseKey", resourceCulture);
            }
        }
        
        internal static string SettingsSystemLicenseKeyInfo {
            get {
                return ResourceManager.GetString("SettingsSystemLicenseKeyInfo", resourceCulture);
            }
        }
        
        internal static string SettingsSystemLicenseKeyText {
            get {
                return ResourceManager.GetString("SettingsSystemLicenseKeyText", resourceCulture);
            }
        }
        
        internal static string SettingsSystemLicenseNameText {
            get {
                return ResourceManager.GetString("SettingsSystemLicenseNameText", resourceCulture);
            }
        }
        
        internal static string SettingsSystemLicenseRegister {
            get {
                return ResourceManager.GetString("SettingsSystemLicenseRegister", resourceCulture);
            }
        }
        
        internal static string SettingsSystemMenuLicense {
            get {
                return ResourceManager.GetString("SettingsSystemMenuLicense", resourceCulture);
            }
        }
        
        internal static string SettingsSystemMenuService {
            get {
                return ResourceManager.GetString("SettingsSystemMenuService", resourceCulture);
            }
        }
        
        internal static string SettingsSystemServiceAddress {
            get {
                return ResourceManager.GetString("SettingsSystemServiceAddress", resourceCulture);
            }
        }
        
        internal static string SettingsSystemServiceEnablePeer {
            get {
                return ResourceManager.GetString("SettingsSystemServiceEnablePeer", resourceCulture);
            }
        }
        
        internal static string SettingsSystemServiceEnablePeerOffHeader {
            get {
                return ResourceManager.GetString("SettingsSystemServiceEnablePeerOffHeader", resourceCulture);
            }
        }
        
        internal static string SettingsSystemServiceEnablePeerOnHeader {
            get {
                return ResourceManager.GetString("SettingsSystemServiceEnablePeerOnHeader", resourceCulture);
            }
        }
        
        internal static string SettingsSystemServicePort {
            get {
                return ResourceManager.GetString("SettingsSystemServicePort", resourceCulture);
            }
        }
        
        internal static string SettingsSystemServiceSettings {
            get {
                return ResourceManager.GetString("SettingsSystemServiceSettings", resourceCulture);
            }
        }
        
        internal static string SettingsSystemServiceStatus {
            get {
                return ResourceManager.GetString("SettingsSystemServiceStatus", resourceCulture);
            }
        }
        
        internal static string SettingsSystemServiceStatusNotInstalled {
            get {
                return ResourceManager.GetString("SettingsSystemServiceStatusNotInstalled", resourceCulture);
            }
        }
        
        internal static string SettingsSystemServiceStatusNotRunning {
            get {
                return ResourceManager.GetString("SettingsSystemServiceStatusNotRunning", resourceCulture);
            }
        }
        
        internal static string SettingsSystemServiceStatusRefresh {
            get {
                return ResourceManager.GetString("SettingsSystemServiceStatusRefresh", resourceCulture);
            }
        }
        
        internal static string SettingsSystemServiceStatusRestart {
            get {
                return ResourceManager.GetString("SettingsSystemServiceStatusRestart", resourceCulture);
            }
        }
        
        internal static string SettingsSystemServiceStatusRestarting {
            get {
                return ResourceManager.GetString("SettingsSystemServiceStatusRestarting", resourceCulture);
            }
        }
        
        internal static string SettingsSystemServiceStatusRunning {
            get {
                return ResourceManager.GetString("SettingsSystemServiceStatusRunning", resourceCulture);
            }
        }
        
        internal static string SettingsSystemTeamviewer {
            get {
                return ResourceManager.GetString("SettingsSystemTeamviewer", resourceCulture);
            }
        }
        
        internal static string SettingsSystemTeamviewerDescription {
            get {
                return ResourceManager.GetString("SettingsSystemTeamviewerDescription", resourceCulture);
            }
        }
        
        internal static string SettingsSystemTeamviewerLink {
            get {
                return ResourceManager.GetString("SettingsSystemTeamviewerLink", resourceCulture);
            }
        }
        
        internal static string SettingsSystemTeamviewerStart {
            get {
                return ResourceManager.GetString("SettingsSystemTeamviewerStart", resourceCulture);
            }
        }
        
        internal static string SettingsTextFile {
            get {
                return ResourceManager.GetString("SettingsTextFile", resourceCulture);
            }
        }
        
        internal static string SettingsUserCantSaveText {
            get {
                return ResourceManager.GetString("SettingsUserCantSaveText", resourceCulture);
            }
        }
        
        internal static string SettingsUserManagementHeader {
            get {
                return ResourceManager.GetString("SettingsUserManagementHeader", resourceCulture);
            }
        }
        
        internal static string SettingsUserOptions {
            get {
                return ResourceManager.GetString("SettingsUserOptions", resourceCulture);
            }
        }
        
        internal static string SettingsUserOptionsAllowPasswordChange {
            get {
                return ResourceManager.GetString("SettingsUserOptionsAllowPasswordChange", resourceCulture);
            }
        }
        
        internal static string SettingsUserOptionsAllowUserChange {
            get {
                return ResourceManager.GetString("SettingsUserOptionsAllowUserChange", resourceCulture);
            }
        }
        
        internal static string SettingsUserOptionsIsActive {
            get {
                return ResourceManager.GetString("SettingsUserOptionsIsActive", resourceCulture);
            }
        }
        
        internal static string SettingsUserOptionsIsAdministrator {
            get {
                return ResourceManager.GetString("SettingsUserOptionsIsAdministrator", resourceCulture);
            }
        }
        
        internal static string SettingsUserOptionsPasswordChangeRequired {
            get {
                return ResourceManager.GetString("SettingsUserOptionsPasswordChangeRequired", resourceCulture);
            }
        }
        
        internal static string SettingsUserOptionsStartupModuleNavigator {
            get {
                return ResourceManager.GetString("SettingsUserOptionsStartupModuleNavigator", resourceCulture);
            }
        }
        
        internal static string SettingsUserOptionsUserLoginWithoutPassword {
            get {
                return ResourceManager.GetString("SettingsUserOptionsUserLoginWithoutPassword", resourceCulture);
            }
        }
        
        internal static string SettingsUserRoleAssigned {
            get {
                return ResourceManager.GetString("SettingsUserRoleAssigned", resourceCulture);
            }
        }
        
        internal static string SettingsUserRoles {
            get {
                return ResourceManager.GetString("SettingsUserRoles", resourceCulture);
            }
        }
        
        internal static string SettingsUsers {
            get {
                return ResourceManager.GetString("SettingsUsers", resourceCulture);
            }
        }
        
        internal static string SettingsUsersAdditionalSaveMessage {
            get {
                return ResourceManager.GetString("SettingsUsersAdditionalSaveMessage", resourceCulture);
            }
        }
        
        internal static string SettingsUsersConfirmationDeleteHeader {
            get {
                return ResourceManager.GetString("SettingsUsersConfirmationDeleteHeader", resourceCulture);
            }
        }
        
        internal static string SettingsUsersConfirmationDeleteMessage {
            get {
                return ResourceManager.GetString("SettingsUsersConfirmationDeleteMessage", resourceCulture);
            }
        }
        
        internal static string SettingsUsersStartupModule {
            get {
                return ResourceManager.GetString("SettingsUsersStartupModule", resourceCulture);
            }
        }
        
        internal static string SettinsUserRolesRoleName {
            get {
                return ResourceManager.GetString("SettinsUserRolesRoleName", resourceCulture);
            }
        }

        internal static string ShowLog {
            get {
                return ResourceManager.GetString("ShowLog", resourceCulture);
            }
        }

        internal static string ShowLogAlphaScoutButton {
            get {
                return ResourceManager.GetString("ShowLogAlphaScoutButton", resourceCulture);
            }
        }

        internal static string ShowLogFromFileAlphaScoutButton {
            get {
                return ResourceManager.GetString("ShowLogFromFileAlphaScoutButton", resourceCulture);
            }
        }

        internal static string ShutDown {
            get {
                return ResourceManager.GetString("ShutDown", resourceCulture);
            }
        }
        
        internal static string ShutDownConfirmDescription {
            get {
                return ResourceManager.GetString("ShutDownConfirmDescription", resourceCulture);
            }
        }
        
        internal static string ShutDownConfirmHeader {
            get {
                return ResourceManager.GetString("ShutDownConfirmHeader", resourceCulture);
            }
        }
        
        internal static string ShutDownFailedHeader {
            get {
                return ResourceManager.GetString("ShutDownFailedHeader", resourceCulture);
            }
        }
        
        internal static string SingleLineScout {
            get {
                return ResourceManager.GetString("SingleLineScout", resourceCulture);
            }
        }
        
        internal static string SingleLineScoutBootloaderVersion {
            get {
                return ResourceManager.GetString("SingleLineScoutBootloaderVersion", resourceCulture);
            }
        }
        
        internal static string SingleLineScoutDeviceData {
            get {
                return ResourceManager.GetString("SingleLineScoutDeviceData", resourceCulture);
            }
        }
        
        internal static string SingleLineScoutFirmwareVersion {
            get {
                return ResourceManager.GetString("SingleLineScoutFirmwareVersion", resourceCulture);
            }
        }

        internal static string SingleLineScoutId {
            get {
                return ResourceManager.GetString("SingleLineScoutId", resourceCulture);
            }
        }

        internal static string SingleLineScoutLogActivatedAfterPowerOn {
            get {
                return ResourceManager.GetString("SingleLineScoutLogActivatedAfterPowerOn", resourceCulture);
            }
        }
        
        internal static string SingleLineScoutLogActivatedByManualAlarm {
            get {
                return ResourceManager.GetString("SingleLineScoutLogActivatedByManualAlarm", resourceCulture);
            }
        }
        
        internal static string SingleLineScoutLogActivatedFromStandby {
            get {
                return ResourceManager.GetString("SingleLineScoutLogActivatedFromStandby", resourceCulture);
            }
        }
        
        internal static string SingleLineScoutLogInfo {
            get {
                return ResourceManager.GetString("SingleLineScoutLogInfo", resourceCulture);
            }
        }
        
        internal static string SingleLineScoutLogMagneticKeyPresent {
            get {
                return ResourceManager.GetString("SingleLineScoutLogMagneticKeyPresent", resourceCulture);
            }
        }
        
        internal static string SingleLineScoutLogMotionAlarmDetectionDisabled {
            get {
                return ResourceManager.GetString("SingleLineScoutLogMotionAlarmDetectionDisabled", resourceCulture);
            }
        }
        
        internal static string SingleLineScoutLogPressureAlarm {
            get {
                return ResourceManager.GetString("SingleLineScoutLogPressureAlarm", resourceCulture);
            }
        }
        
        internal static string SingleLineScoutLogStandbyEntered {
            get {
                return ResourceManager.GetString("SingleLineScoutLogStandbyEntered", resourceCulture);
            }
        }
        
        internal static string SingleLineScoutLogSupplyVoltageTooLow {
            get {
                return ResourceManager.GetString("SingleLineScoutLogSupplyVoltageTooLow", resourceCulture);
            }
        }
        
        internal static string SingleLineScoutLogWaitForShutDown {
            get {
                return ResourceManager.GetString("SingleLineScoutLogWaitForShutDown", resourceCulture);
            }
        }
        
        internal static string SingleLineScoutLogWarning {
            get {
                return ResourceManager.GetString("SingleLineScoutLogWarning", resourceCulture);
            }
        }

        internal static string SingleLineScoutTagId {
            get {
                return ResourceManager.GetString("SingleLineScoutTagId", resourceCulture);
            }
        }

        internal static string SingleLineScoutTagType {
            get {
                return ResourceManager.GetString("SingleLineScoutTagType", resourceCulture);
            }
        }

        internal static string SingleLineScoutWriterType {
            get {
                return ResourceManager.GetString("SingleLineScoutWriterType", resourceCulture);
            }
        }

        internal static string SlsConnectionWelcomeMessage {
            get {
                return ResourceManager.GetString("SlsConnectionWelcomeMessage", resourceCulture);
            }
        }
        
        internal static string SlsDataLogDownloadMessage {
            get {
                return ResourceManager.GetString("SlsDataLogDownloadMessage", resourceCulture);
            }
        }
        
        internal static string SlsSettingsActions {
            get {
                return ResourceManager.GetString("SlsSettingsActions", resourceCulture);
            }
        }

        internal static string SlsSettingsGetMessage {
            get {
                return ResourceManager.GetString("SlsSettingsGetMessage", resourceCulture);
            }
        }
        
        internal static string SlsSettingsSetMessage {
            get {
                return ResourceManager.GetString("SlsSettingsSetMessage", resourceCulture);
            }
        }
        
        internal static string SlsTagWriterDeviceSelectAvailableDevice {
            get {
                return ResourceManager.GetString("SlsTagWriterDeviceSelectAvailableDevice", resourceCulture);
            }
        }
        
        internal static string SlsTagWriterDeviceSelectNoDevices {
            get {
                return ResourceManager.GetString("SlsTagWriterDeviceSelectNoDevices", resourceCulture);
            }
        }
        
        internal static string SplashStatusAlphaPersonalNetwork {
            get {
                return ResourceManager.GetString("SplashStatusAlphaPersonalNetwork", resourceCulture);
            }
        }
        
        internal static string SplashStatusConfiguration {
            get {
                return ResourceManager.GetString("SplashStatusConfiguration", resourceCulture);
            }
        }
        
        internal static string SplashStatusConnectingDatabase {
            get {
                return ResourceManager.GetString("SplashStatusConnectingDatabase", resourceCulture);
            }
        }
        
        internal static string SplashStatusInitializing {
            get {
                return ResourceManager.GetString("SplashStatusInitializing", resourceCulture);
            }
        }
        
        internal static string SplashStatusLoadingView {
            get {
                return ResourceManager.GetString("SplashStatusLoadingView", resourceCulture);
            }
        }
        
        internal static string SplashStatusValidationLicense {
            get {
                return ResourceManager.GetString("SplashStatusValidationLicense", resourceCulture);
            }
        }
        
        internal static string StandbyDef_STANDBY_TIME_0 {
            get {
                return ResourceManager.GetString("StandbyDef_STANDBY_TIME_0", resourceCulture);
            }
        }
        
        internal static string StandbyDef_STANDBY_TIME_30 {
            get {
                return ResourceManager.GetString("StandbyDef_STANDBY_TIME_30", resourceCulture);
            }
        }
        
        internal static string StandbyDef_STANDBY_TIME_60 {
            get {
                return ResourceManager.GetString("StandbyDef_STANDBY_TIME_60", resourceCulture);
            }
        }
        
        internal static string StartScreenDef_DEBUG_SCREEN {
            get {
                return ResourceManager.GetString("StartScreenDef_DEBUG_SCREEN", resourceCulture);
            }
        }
        
        internal static string StartScreenDef_FIRST_SCREEN {
            get {
                return ResourceManager.GetString("StartScreenDef_FIRST_SCREEN", resourceCulture);
            }
        }
        
        internal static string StartScreenDef_PRESSURE_SCREEN {
            get {
                return ResourceManager.GetString("StartScreenDef_PRESSURE_SCREEN", resourceCulture);
            }
        }
        
        internal static string StartScreenDef_SECOND_SCREEN {
            get {
                return ResourceManager.GetString("StartScreenDef_SECOND_SCREEN", resourceCulture);
            }
        }
        
        internal static string StartScreenDef_TIME_SCREEN {
            get {
                return ResourceManager.GetString("StartScreenDef_TIME_SCREEN", resourceCulture);
            }
        }
        
        internal static string TagPurposePriority_TAG_PURPOSE_PRIORITY_ASSIGNMENT {
            get {
                return ResourceManager.GetString("TagPurposePriority_TAG_PURPOSE_PRIORITY_ASSIGNMENT", resourceCulture);
            }
        }
        
        internal static string TagPurposePriority_TAG_PURPOSE_PRIORITY_TASK {
            get {
                return ResourceManager.GetString("TagPurposePriority_TAG_PURPOSE_PRIORITY_TASK", resourceCulture);
            }
        }
        
        internal static string TagStoreDurations_None {
            get {
                return ResourceManager.GetString("TagStoreDurations_None", resourceCulture);
            }
        }
        
        internal static string TagStoreDurations_OneWeek {
            get {
                return ResourceManager.GetString("TagStoreDurations_OneWeek", resourceCulture);
            }
        }
        
        internal static string TagStoreDurations_TwelveHours {
            get {
                return ResourceManager.GetString("TagStoreDurations_TwelveHours", resourceCulture);
            }
        }
        
        internal static string TagStoreDurations_TwentyFourHours {
            get {
                return ResourceManager.GetString("TagStoreDurations_TwentyFourHours", resourceCulture);
            }
        }
        
        internal static string TagTypePriority_TAG_PRIORITY_PERSONNEL {
            get {
                return ResourceManager.GetString("TagTypePriority_TAG_PRIORITY_PERSONNEL", resourceCulture);
            }
        }
        
        internal static string TagTypePriority_TAG_PRIORITY_RESOURCEASSIGNMENT {
            get {
                return ResourceManager.GetString("TagTypePriority_TAG_PRIORITY_RESOURCEASSIGNMENT", resourceCulture);
            }
        }
        
        internal static string TagWriterDeviceHostName {
            get {
                return ResourceManager.GetString("TagWriterDeviceHostName", resourceCulture);
            }
        }
        
        internal static string TagWriterDeviceSelectAvailableDevice {
            get {
                return ResourceManager.GetString("TagWriterDeviceSelectAvailableDevice", resourceCulture);
            }
        }
        
        internal static string TagWriterDeviceSelectNoDevices {
            get {
                return ResourceManager.GetString("TagWriterDeviceSelectNoDevices", resourceCulture);
            }
        }
        
        internal static string TagWriterDeviceSerialId {
            get {
                return ResourceManager.GetString("TagWriterDeviceSerialId", resourceCulture);
            }
        }
        
        internal static string TagWriterDeviceStatus {
            get {
                return ResourceManager.GetString("TagWriterDeviceStatus", resourceCulture);
            }
        }
        
        internal static string TagWriterDeviceStatusAvailable {
            get {
                return ResourceManager.GetString("TagWriterDeviceStatusAvailable", resourceCulture);
            }
        }
    }
}
