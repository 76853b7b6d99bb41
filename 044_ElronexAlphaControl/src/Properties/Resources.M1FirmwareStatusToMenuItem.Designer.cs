namespace Elronex.AlphaControl.Properties {
    using System;
    
    
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Timout due to missing messages from service.
        /// </summary>
        internal static string M1FirmwareStatus_TimedoutToService {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_TimedoutToService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uploading file….
        /// </summary>
        internal static string M1FirmwareStatus_UploadingFile {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_UploadingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong Update.
        /// </summary>
        internal static string M1FirmwareStatus_WrongUpdate {
            get {
                return ResourceManager.GetString("M1FirmwareStatus_WrongUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware Downgrade Warning.
        /// </summary>
        internal static string M1FirmwareSwitchInvalidVersion {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchInvalidVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Firmware Package:.
        /// </summary>
        internal static string M1FirmwareSwitchSelectPackage {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchSelectPackage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protocol Switch.
        /// </summary>
        internal static string M1FirmwareSwitchStep1Caption {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep1Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select the protocol type your M1 network will use during an emergency.
        /// </summary>
        internal static string M1FirmwareSwitchStep1Description {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep1Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must tag out all M7 / M1Vs after performing the protocol switch operation..
        /// </summary>
        internal static string M1FirmwareSwitchStep1Details {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep1Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must select a protocol type..
        /// </summary>
        internal static string M1FirmwareSwitchStep1Prompt {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep1Prompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CSMA.
        /// </summary>
        internal static string M1FirmwareSwitchStep1ToCSMA {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep1ToCSMA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SAFER (TDMA).
        /// </summary>
        internal static string M1FirmwareSwitchStep1ToTDMA {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep1ToTDMA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware Package.
        /// </summary>
        internal static string M1FirmwareSwitchStep2Caption {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep2Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a firmware package and validate that it is the correct firmware Version for the selected Protocol Type..
        /// </summary>
        internal static string M1FirmwareSwitchStep2Description {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep2Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware Type:.
        /// </summary>
        internal static string M1FirmwareSwitchStep2FirmwareType {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep2FirmwareType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No FW Type.
        /// </summary>
        internal static string M1FirmwareSwitchStep2NoFirmwareType {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep2NoFirmwareType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Querying FW Type....
        /// </summary>
        internal static string M1FirmwareSwitchStep2QueryFirmwareType {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep2QueryFirmwareType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change Protocol.
        /// </summary>
        internal static string M1FirmwareSwitchStep3Caption {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep3Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Changing network protocol can take several seconds to complete. Please wait until complete..
        /// </summary>
        internal static string M1FirmwareSwitchStep3Description {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep3Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware Process.
        /// </summary>
        internal static string M1FirmwareSwitchStep4Caption {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep4Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performing the firmware update process can take several minutes to complete..
        /// </summary>
        internal static string M1FirmwareSwitchStep4Description {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep4Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update Info:.
        /// </summary>
        internal static string M1FirmwareSwitchStep4UpdateInfo {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep4UpdateInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do Not Remove Battery Power!.
        /// </summary>
        internal static string M1FirmwareSwitchStep4Warning {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep4Warning", resourceCulture);
            }
        }
        
        internal static string M1FirmwareSwitchStep4WarningMessage {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep4WarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finish.
        /// </summary>
        internal static string M1FirmwareSwitchStep5Caption {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep5Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1 protocol switch process finished. 
        ///
        ///Please power cycle the M1 unit..
        /// </summary>
        internal static string M1FirmwareSwitchStep5Description {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchStep5Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware version is correct!.
        /// </summary>
        internal static string M1FirmwareSwitchValidVersion {
            get {
                return ResourceManager.GetString("M1FirmwareSwitchValidVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display - Application.
        /// </summary>
        internal static string M1FirmwareType_CM_Display_Application {
            get {
                return ResourceManager.GetString("M1FirmwareType_CM_Display_Application", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display - Bootloader.
        /// </summary>
        internal static string M1FirmwareType_CM_Display_Bootloader {
            get {
                return ResourceManager.GetString("M1FirmwareType_CM_Display_Bootloader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main - Application.
        /// </summary>
        internal static string M1FirmwareType_CM_Main_Application {
            get {
                return ResourceManager.GetString("M1FirmwareType_CM_Main_Application", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main - Bootloader.
        /// </summary>
        internal static string M1FirmwareType_CM_Main_Bootloader {
            get {
                return ResourceManager.GetString("M1FirmwareType_CM_Main_Bootloader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LRR.
        /// </summary>
        internal static string M1FirmwareType_LRR_Application {
            get {
                return ResourceManager.GetString("M1FirmwareType_LRR_Application", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description:.
        /// </summary>
        internal static string M1FirmwareUpdateDescriptionLabel {
            get {
                return ResourceManager.GetString("M1FirmwareUpdateDescriptionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details:.
        /// </summary>
        internal static string M1FirmwareUpdateDetailsLabel {
            get {
                return ResourceManager.GetString("M1FirmwareUpdateDetailsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Update.
        /// </summary>
        internal static string M1FirmwareUpdateFoundHeader {
            get {
                return ResourceManager.GetString("M1FirmwareUpdateFoundHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple updates found, select the update you want to performe.
        ///
        ///Version information will be displayed for each local / remote update found..
        /// </summary>
        internal static string M1FirmwareUpdateFoundMessage {
            get {
                return ResourceManager.GetString("M1FirmwareUpdateFoundMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware Update.
        /// </summary>
        internal static string M1FirmwareUpdateHeader {
            get {
                return ResourceManager.GetString("M1FirmwareUpdateHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location:.
        /// </summary>
        internal static string M1FirmwareUpdateLocationLabel {
            get {
                return ResourceManager.GetString("M1FirmwareUpdateLocationLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local.
        /// </summary>
        internal static string M1FirmwareUpdateLocationLocal {
            get {
                return ResourceManager.GetString("M1FirmwareUpdateLocationLocal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remote.
        /// </summary>
        internal static string M1FirmwareUpdateLocationRemote {
            get {
                return ResourceManager.GetString("M1FirmwareUpdateLocationRemote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Published Date:.
        /// </summary>
        internal static string M1FirmwareUpdatePublishedDateLabel {
            get {
                return ResourceManager.GetString("M1FirmwareUpdatePublishedDateLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose Version.
        /// </summary>
        internal static string M1FirmwareUpdateSelectVersionHeader {
            get {
                return ResourceManager.GetString("M1FirmwareUpdateSelectVersionHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1&apos;s firmware is up to date. Skipping.
        /// </summary>
        internal static string M1FirmwareUpdateUpToDate {
            get {
                return ResourceManager.GetString("M1FirmwareUpdateUpToDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version:.
        /// </summary>
        internal static string M1FirmwareUpdateVersionLabel {
            get {
                return ResourceManager.GetString("M1FirmwareUpdateVersionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In Progress.
        /// </summary>
        internal static string M1LrrModeStatusInProgress {
            get {
                return ResourceManager.GetString("M1LrrModeStatusInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passed.
        /// </summary>
        internal static string M1LrrModeStatusPassed {
            get {
                return ResourceManager.GetString("M1LrrModeStatusPassed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1 LRR timeout to service.
        /// </summary>
        internal static string M1LrrServiceModeTimeout {
            get {
                return ResourceManager.GetString("M1LrrServiceModeTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1 LRR update cancelled.
        /// </summary>
        internal static string M1LrrUpdateCancelled {
            get {
                return ResourceManager.GetString("M1LrrUpdateCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update M1 LRR firmware passed.
        /// </summary>
        internal static string M1LrrUpdatePassed {
            get {
                return ResourceManager.GetString("M1LrrUpdatePassed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating M1 LRR….
        /// </summary>
        internal static string M1LrrUpdateRunning {
            get {
                return ResourceManager.GetString("M1LrrUpdateRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next Device.
        /// </summary>
        internal static string M1NextDevice {
            get {
                return ResourceManager.GetString("M1NextDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No tags found.
        /// </summary>
        internal static string M1NoSavedPersonnelTagRecords {
            get {
                return ResourceManager.GetString("M1NoSavedPersonnelTagRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blood Type:.
        /// </summary>
        internal static string M1PersonnelTagBloodTypeLabel {
            get {
                return ResourceManager.GetString("M1PersonnelTagBloodTypeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Must populate the Firefighter or Team Name fields before writing a new personnel tag..
        /// </summary>
        internal static string M1PersonnelTagCreateDescription {
            get {
                return ResourceManager.GetString("M1PersonnelTagCreateDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create M1 Personnel Tag.
        /// </summary>
        internal static string M1PersonnelTagCreateHeader {
            get {
                return ResourceManager.GetString("M1PersonnelTagCreateHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write a new personnel tag..
        /// </summary>
        internal static string M1PersonnelTagCreateNew {
            get {
                return ResourceManager.GetString("M1PersonnelTagCreateNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit M1 Personnel Tag.
        /// </summary>
        internal static string M1PersonnelTagEditHeader {
            get {
                return ResourceManager.GetString("M1PersonnelTagEditHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Address:.
        /// </summary>
        internal static string M1PersonnelTagEmergencyContactAddressLabel {
            get {
                return ResourceManager.GetString("M1PersonnelTagEmergencyContactAddressLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to City:.
        /// </summary>
        internal static string M1PersonnelTagEmergencyContactCityLabel {
            get {
                return ResourceManager.GetString("M1PersonnelTagEmergencyContactCityLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emergency Contact:.
        /// </summary>
        internal static string M1PersonnelTagEmergencyContactLabel {
            get {
                return ResourceManager.GetString("M1PersonnelTagEmergencyContactLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name 1:.
        /// </summary>
        internal static string M1PersonnelTagEmergencyContactName1Label {
            get {
                return ResourceManager.GetString("M1PersonnelTagEmergencyContactName1Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name 2:.
        /// </summary>
        internal static string M1PersonnelTagEmergencyContactName2Label {
            get {
                return ResourceManager.GetString("M1PersonnelTagEmergencyContactName2Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phone Number:.
        /// </summary>
        internal static string M1PersonnelTagEmergencyContactPhoneNumberLabel {
            get {
                return ResourceManager.GetString("M1PersonnelTagEmergencyContactPhoneNumberLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to State:.
        /// </summary>
        internal static string M1PersonnelTagEmergencyContactStateLabel {
            get {
                return ResourceManager.GetString("M1PersonnelTagEmergencyContactStateLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Available.
        /// </summary>
        internal static string M1PersonnelTagEmergencyContactStateTextAvailable {
            get {
                return ResourceManager.GetString("M1PersonnelTagEmergencyContactStateTextAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Available.
        /// </summary>
        internal static string M1PersonnelTagEmergencyContactStateTextNotAvailable {
            get {
                return ResourceManager.GetString("M1PersonnelTagEmergencyContactStateTextNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zip Code:.
        /// </summary>
        internal static string M1PersonnelTagEmergencyContactZipCodeLabel {
            get {
                return ResourceManager.GetString("M1PersonnelTagEmergencyContactZipCodeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firefighter Name:.
        /// </summary>
        internal static string M1PersonnelTagFilterFirefighterNameLabel {
            get {
                return ResourceManager.GetString("M1PersonnelTagFilterFirefighterNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type First and/or Last Name....
        /// </summary>
        internal static string M1PersonnelTagFilterFirefighterNameWatermark {
            get {
                return ResourceManager.GetString("M1PersonnelTagFilterFirefighterNameWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Team Name:.
        /// </summary>
        internal static string M1PersonnelTagFilterTeamNameLabel {
            get {
                return ResourceManager.GetString("M1PersonnelTagFilterTeamNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type Team Name....
        /// </summary>
        internal static string M1PersonnelTagFilterTeamNameWatermark {
            get {
                return ResourceManager.GetString("M1PersonnelTagFilterTeamNameWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firefighter or Team Name is invalid: Must be only English letters, numbers, or special values (e.g., ),  !,  ", #,  $,  %,  &amp;,  ', (,  )).
        /// </summary>
        internal static string M1PersonnelTagFirefighterAndTeamNameValidation {
            get {
                return ResourceManager.GetString("M1PersonnelTagFirefighterAndTeamNameValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firefighter Name:.
        /// </summary>
        internal static string M1PersonnelTagFirefighterNameLabel {
            get {
                return ResourceManager.GetString("M1PersonnelTagFirefighterNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Team Name:.
        /// </summary>
        internal static string M1PersonnelTagTeamNameLabel {
            get {
                return ResourceManager.GetString("M1PersonnelTagTeamNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CSMA.
        /// </summary>
        internal static string M1ProtocolCSMA {
            get {
                return ResourceManager.GetString("M1ProtocolCSMA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You cannot switch protocols with the firmware files selected..
        /// </summary>
        internal static string M1ProtocolSwitchIncompatible {
            get {
                return ResourceManager.GetString("M1ProtocolSwitchIncompatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protocol already same as local protocol. Cancelling..
        /// </summary>
        internal static string M1ProtocolSwitchNoUpdate {
            get {
                return ResourceManager.GetString("M1ProtocolSwitchNoUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switching the M1 protocol to CSMA ….
        /// </summary>
        internal static string M1ProtocolSwitchToCSMA {
            get {
                return ResourceManager.GetString("M1ProtocolSwitchToCSMA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switching the M1 protocol to TDMA ….
        /// </summary>
        internal static string M1ProtocolSwitchToTDMA {
            get {
                return ResourceManager.GetString("M1ProtocolSwitchToTDMA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SAFER (TDMA).
        /// </summary>
        internal static string M1ProtocolTDMA {
            get {
                return ResourceManager.GetString("M1ProtocolTDMA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1 Overhaul Count and Total M7 time reset.
        /// </summary>
        internal static string M1ResetOverhaulMessage {
            get {
                return ResourceManager.GetString("M1ResetOverhaulMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This tag will reset the overhaul count and the total M7 time. Continue?.
        /// </summary>
        internal static string M1ResetOverhaulMessageConfirmContent {
            get {
                return ResourceManager.GetString("M1ResetOverhaulMessageConfirmContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1 Overhaul Count and Total M7 time reset.
        /// </summary>
        internal static string M1ResetOverhaulMessageConfirmHeader {
            get {
                return ResourceManager.GetString("M1ResetOverhaulMessageConfirmHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1 Overhaul Count and Total M7 time reset succesfully.
        /// </summary>
        internal static string M1ResetOverhaulMessageSuccessfullyMessage {
            get {
                return ResourceManager.GetString("M1ResetOverhaulMessageSuccessfullyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1 Preferred Basestation Reset.
        /// </summary>
        internal static string M1ResetPreferredBasestationTag {
            get {
                return ResourceManager.GetString("M1ResetPreferredBasestationTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1 Team Name Tag.
        /// </summary>
        internal static string M1ResetTeamNameTag {
            get {
                return ResourceManager.GetString("M1ResetTeamNameTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset tag to clear previous settings?
        ///Tap item on sensor to apply..
        /// </summary>
        internal static string M1ResetTeamNameTagDescription {
            get {
                return ResourceManager.GetString("M1ResetTeamNameTagDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service.
        /// </summary>
        internal static string M1ServiceMode {
            get {
                return ResourceManager.GetString("M1ServiceMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In Progress.
        /// </summary>
        internal static string M1ServiceModeStatusInProgress {
            get {
                return ResourceManager.GetString("M1ServiceModeStatusInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passed.
        /// </summary>
        internal static string M1ServiceModeStatusPassed {
            get {
                return ResourceManager.GetString("M1ServiceModeStatusPassed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1 Personnel Tag.
        /// </summary>
        internal static string M1TagPersonnelTagName {
            get {
                return ResourceManager.GetString("M1TagPersonnelTagName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preferred BaseStation Id:.
        /// </summary>
        internal static string M1TagPreferredBaseStationId {
            get {
                return ResourceManager.GetString("M1TagPreferredBaseStationId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preferred BaseStation Id:.
        /// </summary>
        internal static string M1TagPreferredBaseStationIdDescription {
            get {
                return ResourceManager.GetString("M1TagPreferredBaseStationIdDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter API (16 Bit).
        /// </summary>
        internal static string M1TagPreferredBaseStationIdWatermark {
            get {
                return ResourceManager.GetString("M1TagPreferredBaseStationIdWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1 Personnel tag read successfully. Waiting for next tag….
        /// </summary>
        internal static string M1TagReadSuccessfullyMessage {
            get {
                return ResourceManager.GetString("M1TagReadSuccessfullyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset tag to clear previous Preferred Basestation?
        ///Tap item on sensor to apply..
        /// </summary>
        internal static string M1TagResetPreferredBaseStationIdDescription {
            get {
                return ResourceManager.GetString("M1TagResetPreferredBaseStationIdDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stage the tag on the sensor to create a new tag or Set Defaults.
        ///Alternatively, select the sensor from the &apos;Write To&apos; list..
        /// </summary>
        internal static string M1TagWelcomeDescription {
            get {
                return ResourceManager.GetString("M1TagWelcomeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Please select the device in the &apos;Write To&apos; box first.).
        /// </summary>
        internal static string M1TagWriterDeviceSelectAvailableDevice {
            get {
                return ResourceManager.GetString("M1TagWriterDeviceSelectAvailableDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (No devices found).
        /// </summary>
        internal static string M1TagWriterDeviceSelectNoDevices {
            get {
                return ResourceManager.GetString("M1TagWriterDeviceSelectNoDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (No Device).
        /// </summary>
        internal static string M1TagWriterNoDevice {
            get {
                return ResourceManager.GetString("M1TagWriterNoDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1 Personnel tag written successfully. Written To: {0}. Waiting for next tag….
        /// </summary>
        internal static string M1TagWrittenSuccessfullyMessage {
            get {
                return ResourceManager.GetString("M1TagWrittenSuccessfullyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1 Registration Tag.
        /// </summary>
        internal static string M1TallyTag {
            get {
                return ResourceManager.GetString("M1TallyTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1 registration tag allows tagging a M1V to the active M7 A2 mask in emergency situation..
        /// </summary>
        internal static string M1TallyTagDescription {
            get {
                return ResourceManager.GetString("M1TallyTagDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial Number: {0}.
        /// </summary>
        internal static string M1TallyTagSerialnumberFormat {
            get {
                return ResourceManager.GetString("M1TallyTagSerialnumberFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stage a M1 Tally tag on the M1V tag writer to register..
        /// </summary>
        internal static string M1TallyTagWatermark {
            get {
                return ResourceManager.GetString("M1TallyTagWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not an M1 Personnel Tag.
        /// </summary>
        internal static string M1UnknownTagMessage {
            get {
                return ResourceManager.GetString("M1UnknownTagMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M7.
        /// </summary>
        internal static string M7 {
            get {
                return ResourceManager.GetString("M7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accountability.
        /// </summary>
        internal static string MainMenuHeaderAccountability {
            get {
                return ResourceManager.GetString("MainMenuHeaderAccountability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alpha System.
        /// </summary>
        internal static string MainMenuHeaderAlphaSystem {
            get {
                return ResourceManager.GetString("MainMenuHeaderAlphaSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        internal static string MainMenuHeaderConfiguration {
            get {
                return ResourceManager.GetString("MainMenuHeaderConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to G1.
        /// </summary>
        internal static string MainMenuHeaderG1 {
            get {
                return ResourceManager.GetString("MainMenuHeaderG1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M1.
        /// </summary>
        internal static string MainMenuHeaderM1 {
            get {
                return ResourceManager.GetString("MainMenuHeaderM1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to â„¹ About.
        /// </summary>
        internal static string MainMenuItemAboutHeader {
            get {
                return ResourceManager.GetString("MainMenuItemAboutHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to information about A2 and its environment.
        /// </summary>
        internal static string MainMenuItemAboutSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemAboutSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ðŸ•‘ Alpha Base.
        /// </summary>
        internal static string MainMenuItemAlphaBaseHeader {
            get {
                return ResourceManager.GetString("MainMenuItemAlphaBaseHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to configure Alpha Base, located at fire stations.
        /// </summary>
        internal static string MainMenuItemAlphaBaseSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemAlphaBaseSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ðŸ“¡ Alpha Control.
        /// </summary>
        internal static string MainMenuItemAlphaControlHeader {
            get {
                return ResourceManager.GetString("MainMenuItemAlphaControlHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to alarm Alpha Base units.
        /// </summary>
        internal static string MainMenuItemAlphaControlSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemAlphaControlSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ðŸ”Š Alpha Link.
        /// </summary>
        internal static string MainMenuItemAlphaLinkHeader {
            get {
                return ResourceManager.GetString("MainMenuItemAlphaLinkHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to test personal A2 helmet speakers.
        /// </summary>
        internal static string MainMenuItemAlphaLinkSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemAlphaLinkSubHeader", resourceCulture);
            }
        }
        
        internal static string MainMenuItemAlphaTagWriterHeader {
            get {
                return ResourceManager.GetString("MainMenuItemAlphaTagWriterHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alpha LT,G1 and M1 Only. Overhaul Count and total M7 Time Additional Writes.
        /// </summary>
        internal static string MainMenuItemAlphaTagWriterSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemAlphaTagWriterSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ðŸ“œ Asset Tag Reader.
        /// </summary>
        internal static string MainMenuItemAssetTagReaderHeader {
            get {
                return ResourceManager.GetString("MainMenuItemAssetTagReaderHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to track in a unique serial number in the cloud.
        /// </summary>
        internal static string MainMenuItemAssetTagReaderSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemAssetTagReaderSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ðŸŒ Cloud.
        /// </summary>
        internal static string MainMenuItemCloudHeader {
            get {
                return ResourceManager.GetString("MainMenuItemCloudHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to manage cloud settings.
        /// </summary>
        internal static string MainMenuItemCloudSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemCloudSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to âš™ Config.
        /// </summary>
        internal static string MainMenuItemG1ConfigHeader {
            get {
                return ResourceManager.GetString("MainMenuItemG1ConfigHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to configure G1 SCBAs.
        /// </summary>
        internal static string MainMenuItemG1ConfigSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemG1ConfigSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ðŸ“ Datalog.
        /// </summary>
        internal static string MainMenuItemG1DataLogHeader {
            get {
                return ResourceManager.GetString("MainMenuItemG1DataLogHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to manage G1 SCBA data logs.
        /// </summary>
        internal static string MainMenuItemG1DataLogSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemG1DataLogSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to â¬† Firmware.
        /// </summary>
        internal static string MainMenuItemG1FirmwareHeader {
            get {
                return ResourceManager.GetString("MainMenuItemG1FirmwareHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to update G1 firmware.
        /// </summary>
        internal static string MainMenuItemG1FirmwareSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemG1FirmwareSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to âœŽ Rename.
        /// </summary>
        internal static string MainMenuItemG1RenameHeader {
            get {
                return ResourceManager.GetString("MainMenuItemG1RenameHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to rename G1 SCBAs.
        /// </summary>
        internal static string MainMenuItemG1RenameSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemG1RenameSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tag Writer.
        /// </summary>
        internal static string MainMenuItemG1TagWriterHeader {
            get {
                return ResourceManager.GetString("MainMenuItemG1TagWriterHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to change G1 settings with RFID tags.
        /// </summary>
        internal static string MainMenuItemG1TagWriterSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemG1TagWriterSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ðŸŽ› Config.
        /// </summary>
        internal static string MainMenuItemM1ConfigHeader {
            get {
                return ResourceManager.GetString("MainMenuItemM1ConfigHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to configure M1.
        /// </summary>
        internal static string MainMenuItemM1ConfigSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemM1ConfigSubHeader", resourceCulture);
            }
        }
        
        internal static string MainMenuItemM1ConfigTransferHeader {
            get {
                return ResourceManager.GetString("MainMenuItemM1ConfigTransferHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to configure local M1V via serial connection to GMC.
        /// </summary>
        internal static string MainMenuItemM1ConfigTransferSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemM1ConfigTransferSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ðŸ“ Datalog.
        /// </summary>
        internal static string MainMenuItemM1DataLogHeader {
            get {
                return ResourceManager.GetString("MainMenuItemM1DataLogHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to manage M1 data logs.
        /// </summary>
        internal static string MainMenuItemM1DataLogSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemM1DataLogSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to â¬† Firmware.
        /// </summary>
        internal static string MainMenuItemM1FirmwareHeader {
            get {
                return ResourceManager.GetString("MainMenuItemM1FirmwareHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to update M1 firmware.
        /// </summary>
        internal static string MainMenuItemM1FirmwareSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemM1FirmwareSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to â‡” Firmware Switch.
        /// </summary>
        internal static string MainMenuItemM1FirmwareSwitchHeader {
            get {
                return ResourceManager.GetString("MainMenuItemM1FirmwareSwitchHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to switch correct M1 Firmware.
        /// </summary>
        internal static string MainMenuItemM1FirmwareSwitchSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemM1FirmwareSwitchSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tag Writer.
        /// </summary>
        internal static string MainMenuItemM1TagWriterHeader {
            get {
                return ResourceManager.GetString("MainMenuItemM1TagWriterHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to change M1 settings with RFID tags.
        /// </summary>
        internal static string MainMenuItemM1TagWriterSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemM1TagWriterSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ðŸŽž Replay.
        /// </summary>
        internal static string MainMenuItemReplayHeader {
            get {
                return ResourceManager.GetString("MainMenuItemReplayHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to replay data logs.
        /// </summary>
        internal static string MainMenuItemReplaySubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemReplaySubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ðŸ“Š Reports.
        /// </summary>
        internal static string MainMenuItemReportsHeader {
            get {
                return ResourceManager.GetString("MainMenuItemReportsHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to generate report from SCBA datalogs.
        /// </summary>
        internal static string MainMenuItemReportsSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemReportsSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to âš™ Settings.
        /// </summary>
        internal static string MainMenuItemSettingsHeader {
            get {
                return ResourceManager.GetString("MainMenuItemSettingsHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to modify Alpha System settings for this device.
        /// </summary>
        internal static string MainMenuItemSettingsSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemSettingsSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Single Line Scout.
        /// </summary>
        internal static string MainMenuItemSingleLineScoutHeader {
            get {
                return ResourceManager.GetString("MainMenuItemSingleLineScoutHeader", resourceCulture);
            }
        }
        
        internal static string MainMenuItemSlsHeader {
            get {
                return ResourceManager.GetString("MainMenuItemSlsHeader", resourceCulture);
            }
        }
        
        internal static string MainMenuItemSlsSubHeader {
            get {
                return ResourceManager.GetString("MainMenuItemSlsSubHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2 - 100 Bar.
        /// </summary>
        internal static string MediumPressureAlarmThresholdType_MEDIUM_ALARM_BAR_DUAL {
            get {
                return ResourceManager.GetString("MediumPressureAlarmThresholdType_MEDIUM_ALARM_BAR_DUAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 100 Bar.
        /// </summary>
        internal static string MediumPressureAlarmThresholdType_MEDIUM_ALARM_BAR100 {
            get {
                return ResourceManager.GetString("MediumPressureAlarmThresholdType_MEDIUM_ALARM_BAR100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 150 Bar.
        /// </summary>
        internal static string MediumPressureAlarmThresholdType_MEDIUM_ALARM_BAR150 {
            get {
                return ResourceManager.GetString("MediumPressureAlarmThresholdType_MEDIUM_ALARM_BAR150", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 25%-50%.
        /// </summary>
        internal static string MediumPressureAlarmThresholdType_MEDIUM_ALARM_PERCENT_DUAL {
            get {
                return ResourceManager.GetString("MediumPressureAlarmThresholdType_MEDIUM_ALARM_PERCENT_DUAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 50%.
        /// </summary>
        internal static string MediumPressureAlarmThresholdType_MEDIUM_ALARM_PERCENT50 {
            get {
                return ResourceManager.GetString("MediumPressureAlarmThresholdType_MEDIUM_ALARM_PERCENT50", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 33.33% or 4750 PSI.
        /// </summary>
        internal static string MediumPressureAlarmThresholdType_MEDIUM_ALARM_PERCENT66 {
            get {
                return ResourceManager.GetString("MediumPressureAlarmThresholdType_MEDIUM_ALARM_PERCENT66", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continous Alarm.
        /// </summary>
        internal static string MediumPressureSoundType_MEDIUM_PRESSURE_TYPE_SOUND_CONTINUOUS {
            get {
                return ResourceManager.GetString("MediumPressureSoundType_MEDIUM_PRESSURE_TYPE_SOUND_CONTINUOUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Single Alarm.
        /// </summary>
        internal static string MediumPressureSoundType_MEDIUM_PRESSURE_TYPE_SOUND_ONCE {
            get {
                return ResourceManager.GetString("MediumPressureSoundType_MEDIUM_PRESSURE_TYPE_SOUND_ONCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add....
        /// </summary>
        internal static string MenuItemAdd {
            get {
                return ResourceManager.GetString("MenuItemAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grouping.
        /// </summary>
        internal static string MenuItemGrouping {
            get {
                return ResourceManager.GetString("MenuItemGrouping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string MenuItemGroupingTelemetryNone {
            get {
                return ResourceManager.GetString("MenuItemGroupingTelemetryNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pressure.
        /// </summary>
        internal static string MenuItemGroupingTelemetryPressure {
            get {
                return ResourceManager.GetString("MenuItemGroupingTelemetryPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to State.
        /// </summary>
        internal static string MenuItemGroupingTelemetryState {
            get {
                return ResourceManager.GetString("MenuItemGroupingTelemetryState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help....
        /// </summary>
        internal static string MenuItemHelp {
            get {
                return ResourceManager.GetString("MenuItemHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Select _all.
        /// </summary>
        internal static string MenuItemSelectAll {
            get {
                return ResourceManager.GetString("MenuItemSelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Invert.
        /// </summary>
        internal static string MenuItemSelectInvert {
            get {
                return ResourceManager.GetString("MenuItemSelectInvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Clear.
        /// </summary>
        internal static string MenuItemSelectNone {
            get {
                return ResourceManager.GetString("MenuItemSelectNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dark.
        /// </summary>
        internal static string MenuItemThemeDark {
            get {
                return ResourceManager.GetString("MenuItemThemeDark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Light.
        /// </summary>
        internal static string MenuItemThemeLight {
            get {
                return ResourceManager.GetString("MenuItemThemeLight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Base _Stations.
        /// </summary>
        internal static string MenuItemViewTelemetryBaseStations {
            get {
                return ResourceManager.GetString("MenuItemViewTelemetryBaseStations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Filter.
        /// </summary>
        internal static string MenuItemViewTelemetryFilter {
            get {
                return ResourceManager.GetString("MenuItemViewTelemetryFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Sectors.
        /// </summary>
        internal static string MenuItemViewTelemetrySectors {
            get {
                return ResourceManager.GetString("MenuItemViewTelemetrySectors", resourceCulture);
            }
        }
    }
}
