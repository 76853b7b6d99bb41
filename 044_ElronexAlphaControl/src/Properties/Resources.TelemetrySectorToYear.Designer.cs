namespace Elronex.AlphaControl.Properties
{
    internal partial class Resources
    {
        internal static string TelemetrySectorNameUnassigned
        {
            get
            {
                return ResourceManager.GetString("TelemetrySectorNameUnassigned", resourceCulture);
            }
        }

        internal static string TelemetrySupervisor
        {
            get
            {
                return ResourceManager.GetString("TelemetrySupervisor", resourceCulture);
            }
        }

        internal static string TelemetrySupervisorLabel
        {
            get
            {
                return ResourceManager.GetString("TelemetrySupervisorLabel", resourceCulture);
            }
        }

        internal static string TelemetryTaskForAll
        {
            get
            {
                return ResourceManager.GetString("TelemetryTaskForAll", resourceCulture);
            }
        }

        internal static string TelemetryTeamAdd
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamAdd", resourceCulture);
            }
        }

        internal static string TelemetryTeamDefaultName
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamDefaultName", resourceCulture);
            }
        }

        internal static string TelemetryTeamEditAdditionalOrderWatermark
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamEditAdditionalOrderWatermark", resourceCulture);
            }
        }

        internal static string TelemetryTeamEditButtonAddPersons
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamEditButtonAddPersons", resourceCulture);
            }
        }

        internal static string TelemetryTeamEditButtonManagePersons
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamEditButtonManagePersons", resourceCulture);
            }
        }

        internal static string TelemetryTeamEditButtonNewPerson
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamEditButtonNewPerson", resourceCulture);
            }
        }

        internal static string TelemetryTeamEditHeaderDescription
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamEditHeaderDescription", resourceCulture);
            }
        }

        internal static string TelemetryTeamEditHeaderManualOrder
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamEditHeaderManualOrder", resourceCulture);
            }
        }

        internal static string TelemetryTeamEditHeaderMission
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamEditHeaderMission", resourceCulture);
            }
        }

        internal static string TelemetryTeamEditLocationWatermark
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamEditLocationWatermark", resourceCulture);
            }
        }

        internal static string TelemetryTeamEditSectorWatermark
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamEditSectorWatermark", resourceCulture);
            }
        }

        internal static string TelemetryTeamEditTeamNameWatermark
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamEditTeamNameWatermark", resourceCulture);
            }
        }

        internal static string TelemetryTeamEditTitleEdit
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamEditTitleEdit", resourceCulture);
            }
        }

        internal static string TelemetryTeamEditTitleNew
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamEditTitleNew", resourceCulture);
            }
        }

        internal static string TelemetryTeamInformation
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamInformation", resourceCulture);
            }
        }

        internal static string TelemetryTeamNameExists
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamNameExists", resourceCulture);
            }
        }

        internal static string TelemetryTeamNameUnassigned
        {
            get
            {
                return ResourceManager.GetString("TelemetryTeamNameUnassigned", resourceCulture);
            }
        }

        internal static string TelemetryTileBaseStationDeviceFirmware
        {
            get
            {
                return ResourceManager.GetString("TelemetryTileBaseStationDeviceFirmware", resourceCulture);
            }
        }

        internal static string TelemetryTileBaseStationDevicePowerSupply
        {
            get
            {
                return ResourceManager.GetString("TelemetryTileBaseStationDevicePowerSupply", resourceCulture);
            }
        }

        internal static string TelemetryTileBaseStationDeviceSerial
        {
            get
            {
                return ResourceManager.GetString("TelemetryTileBaseStationDeviceSerial", resourceCulture);
            }
        }

        internal static string TelemetryTileBaseStationDeviceUsbSerial
        {
            get
            {
                return ResourceManager.GetString("TelemetryTileBaseStationDeviceUsbSerial", resourceCulture);
            }
        }

        internal static string TelemetryTileIcmDeviceAlphaMitter
        {
            get
            {
                return ResourceManager.GetString("TelemetryTileIcmDeviceAlphaMitter", resourceCulture);
            }
        }

        internal static string TelemetryTileIcmDeviceDuration
        {
            get
            {
                return ResourceManager.GetString("TelemetryTileIcmDeviceDuration", resourceCulture);
            }
        }

        internal static string TelemetryTileIcmDeviceEnrolled
        {
            get
            {
                return ResourceManager.GetString("TelemetryTileIcmDeviceEnrolled", resourceCulture);
            }
        }

        internal static string TelemetryTileIcmDeviceMode
        {
            get
            {
                return ResourceManager.GetString("TelemetryTileIcmDeviceMode", resourceCulture);
            }
        }

        internal static string TelemetryTileIcmDevicePreferredBase
        {
            get
            {
                return ResourceManager.GetString("TelemetryTileIcmDevicePreferredBase", resourceCulture);
            }
        }

        internal static string TelemetryTileIcmDeviceRadioFirmware
        {
            get
            {
                return ResourceManager.GetString("TelemetryTileIcmDeviceRadioFirmware", resourceCulture);
            }
        }

        internal static string TelemetryTileIcmDeviceScoutFirmware
        {
            get
            {
                return ResourceManager.GetString("TelemetryTileIcmDeviceScoutFirmware", resourceCulture);
            }
        }

        internal static string TelemetryTileIcmDeviceScoutSerial
        {
            get
            {
                return ResourceManager.GetString("TelemetryTileIcmDeviceScoutSerial", resourceCulture);
            }
        }

        internal static string TelemetryUserAlarms
        {
            get
            {
                return ResourceManager.GetString("TelemetryUserAlarms", resourceCulture);
            }
        }

        internal static string TelemetryWarningsCheckMarkToolTip
        {
            get
            {
                return ResourceManager.GetString("TelemetryWarningsCheckMarkToolTip", resourceCulture);
            }
        }

        internal static string TelemetryWarningsCountMultiple
        {
            get
            {
                return ResourceManager.GetString("TelemetryWarningsCountMultiple", resourceCulture);
            }
        }

        internal static string TelemetryWarningsCountSingle
        {
            get
            {
                return ResourceManager.GetString("TelemetryWarningsCountSingle", resourceCulture);
            }
        }

        internal static string TelemetryWarningsEvacuateToolTip
        {
            get
            {
                return ResourceManager.GetString("TelemetryWarningsEvacuateToolTip", resourceCulture);
            }
        }

        internal static string TelemetryWarningsReminderHeader
        {
            get
            {
                return ResourceManager.GetString("TelemetryWarningsReminderHeader", resourceCulture);
            }
        }

        internal static string TelemetryWarningsReminderToolTip
        {
            get
            {
                return ResourceManager.GetString("TelemetryWarningsReminderToolTip", resourceCulture);
            }
        }

        internal static string TelemetryWarningsSafetyTeamHeader
        {
            get
            {
                return ResourceManager.GetString("TelemetryWarningsSafetyTeamHeader", resourceCulture);
            }
        }

        internal static string TelemetryWarningsSafetyTeamNewTeam
        {
            get
            {
                return ResourceManager.GetString("TelemetryWarningsSafetyTeamNewTeam", resourceCulture);
            }
        }

        internal static string TemperatureUnitsCelsiusText
        {
            get
            {
                return ResourceManager.GetString("TemperatureUnitsCelsiusText", resourceCulture);
            }
        }

        internal static string TemperatureUnitsFahrenheitText
        {
            get
            {
                return ResourceManager.GetString("TemperatureUnitsFahrenheitText", resourceCulture);
            }
        }

        internal static string TemperatureUnitsKelvinText
        {
            get
            {
                return ResourceManager.GetString("TemperatureUnitsKelvinText", resourceCulture);
            }
        }

        internal static string TemperatureUnitsType_TEMPERATURE_UNITS_CELSIUS
        {
            get
            {
                return ResourceManager.GetString("TemperatureUnitsType_TEMPERATURE_UNITS_CELSIUS", resourceCulture);
            }
        }

        internal static string TemperatureUnitsType_TEMPERATURE_UNITS_FAHRENHEIT
        {
            get
            {
                return ResourceManager.GetString("TemperatureUnitsType_TEMPERATURE_UNITS_FAHRENHEIT", resourceCulture);
            }
        }

        internal static byte[] Template
        {
            get
            {
                object obj = ResourceManager.GetObject("Template", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static string ThermalAlarmType_THERMAL_ALARM_TYPE_PRIMARY
        {
            get
            {
                return ResourceManager.GetString("ThermalAlarmType_THERMAL_ALARM_TYPE_PRIMARY", resourceCulture);
            }
        }

        internal static string ThermalAlarmType_THERMAL_ALARM_TYPE_SECONDARY
        {
            get
            {
                return ResourceManager.GetString("ThermalAlarmType_THERMAL_ALARM_TYPE_SECONDARY", resourceCulture);
            }
        }

        internal static string TicBacklightTiltDownSelection_ENTER_SLEEP_MODE_AFTER_10_SECONDS
        {
            get
            {
                return ResourceManager.GetString("TicBacklightTiltDownSelection_ENTER_SLEEP_MODE_AFTER_10_SECONDS", resourceCulture);
            }
        }

        internal static string TicBacklightTiltDownSelection_ENTER_SLEEP_MODE_AFTER_5_MINUTES
        {
            get
            {
                return ResourceManager.GetString("TicBacklightTiltDownSelection_ENTER_SLEEP_MODE_AFTER_5_MINUTES", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_BLACK_HOT
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_BLACK_HOT", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_COLDEST
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_COLDEST", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_COOL
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_COOL", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_FIRE_ICE
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_FIRE_ICE", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_GLORY
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_GLORY", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_GLOW
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_GLOW", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_HOT_BLUE
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_HOT_BLUE", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_HOT_IRON
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_HOT_IRON", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_HOTTEST
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_HOTTEST", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_ICE
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_ICE", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_IRON
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_IRON", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_JET
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_JET", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_PET
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_PET", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_RED
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_RED", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_RED_HOT
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_RED_HOT", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_ROYAL
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_ROYAL", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_SEPIA
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_SEPIA", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_SMART
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_SMART", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_SPECTRUM
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_SPECTRUM", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_TYRIAN
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_TYRIAN", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_WHITE_HOT
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_WHITE_HOT", resourceCulture);
            }
        }

        internal static string TicPalettes_TIC_PALETTE_YELLOW_HOT
        {
            get
            {
                return ResourceManager.GetString("TicPalettes_TIC_PALETTE_YELLOW_HOT", resourceCulture);
            }
        }

        internal static string TicTurnOnOptions_TIC_TURNON_DISABLED
        {
            get
            {
                return ResourceManager.GetString("TicTurnOnOptions_TIC_TURNON_DISABLED", resourceCulture);
            }
        }

        internal static string TicTurnOnOptions_TIC_TURNON_ENABLED
        {
            get
            {
                return ResourceManager.GetString("TicTurnOnOptions_TIC_TURNON_ENABLED", resourceCulture);
            }
        }

        internal static string ToggleSwitchControlHeaderNo
        {
            get
            {
                return ResourceManager.GetString("ToggleSwitchControlHeaderNo", resourceCulture);
            }
        }

        internal static string ToggleSwitchControlHeaderYes
        {
            get
            {
                return ResourceManager.GetString("ToggleSwitchControlHeaderYes", resourceCulture);
            }
        }

        internal static string ToolTipAdd
        {
            get
            {
                return ResourceManager.GetString("ToolTipAdd", resourceCulture);
            }
        }

        internal static string ToolTipDelete
        {
            get
            {
                return ResourceManager.GetString("ToolTipDelete", resourceCulture);
            }
        }

        internal static string ToolTipEdit
        {
            get
            {
                return ResourceManager.GetString("ToolTipEdit", resourceCulture);
            }
        }

        internal static string ToolTipPrivateIncident
        {
            get
            {
                return ResourceManager.GetString("ToolTipPrivateIncident", resourceCulture);
            }
        }

        internal static string ToolTipSave
        {
            get
            {
                return ResourceManager.GetString("ToolTipSave", resourceCulture);
            }
        }

        internal static string ToolTipTelemetryFilterReset
        {
            get
            {
                return ResourceManager.GetString("ToolTipTelemetryFilterReset", resourceCulture);
            }
        }

        internal static string ToolTipView
        {
            get
            {
                return ResourceManager.GetString("ToolTipView", resourceCulture);
            }
        }

        internal static string TooManyCharactersEntered
        {
            get
            {
                return ResourceManager.GetString("TooManyCharactersEntered", resourceCulture);
            }
        }

        internal static string UnhandledExceptionDialogButtonCopyToClipboard
        {
            get
            {
                return ResourceManager.GetString("UnhandledExceptionDialogButtonCopyToClipboard", resourceCulture);
            }
        }

        internal static string UnhandledExceptionDialogButtonDoNotHandle
        {
            get
            {
                return ResourceManager.GetString("UnhandledExceptionDialogButtonDoNotHandle", resourceCulture);
            }
        }

        internal static string UnhandledExceptionDialogButtonHandle
        {
            get
            {
                return ResourceManager.GetString("UnhandledExceptionDialogButtonHandle", resourceCulture);
            }
        }

        internal static string UnhandledExceptionDialogHintDoNotHandle
        {
            get
            {
                return ResourceManager.GetString("UnhandledExceptionDialogHintDoNotHandle", resourceCulture);
            }
        }

        internal static string UnhandledExceptionDialogHintHandle
        {
            get
            {
                return ResourceManager.GetString("UnhandledExceptionDialogHintHandle", resourceCulture);
            }
        }

        internal static string UnhandledExceptionDialogRemember
        {
            get
            {
                return ResourceManager.GetString("UnhandledExceptionDialogRemember", resourceCulture);
            }
        }

        internal static string UnhandledExceptionDialogRememberHintLine1
        {
            get
            {
                return ResourceManager.GetString("UnhandledExceptionDialogRememberHintLine1", resourceCulture);
            }
        }

        internal static string UnhandledExceptionDialogRememberHintLine2
        {
            get
            {
                return ResourceManager.GetString("UnhandledExceptionDialogRememberHintLine2", resourceCulture);
            }
        }

        internal static string UnhandledExceptionDialogSendNote
        {
            get
            {
                return ResourceManager.GetString("UnhandledExceptionDialogSendNote", resourceCulture);
            }
        }

        internal static string UnhandledExceptionDialogSendRequest
        {
            get
            {
                return ResourceManager.GetString("UnhandledExceptionDialogSendRequest", resourceCulture);
            }
        }

        internal static string UnhandledExceptionDialogTitle
        {
            get
            {
                return ResourceManager.GetString("UnhandledExceptionDialogTitle", resourceCulture);
            }
        }

        internal static string UnitLiters
        {
            get
            {
                return ResourceManager.GetString("UnitLiters", resourceCulture);
            }
        }

        internal static string UpdateLrrProtocol
        {
            get
            {
                return ResourceManager.GetString("UpdateLrrProtocol", resourceCulture);
            }
        }

        internal static string UpdaterDownloadingUpdate
        {
            get
            {
                return ResourceManager.GetString("UpdaterDownloadingUpdate", resourceCulture);
            }
        }

        internal static string UpdaterFailedCaption
        {
            get
            {
                return ResourceManager.GetString("UpdaterFailedCaption", resourceCulture);
            }
        }

        internal static string UpdaterFailedMessage
        {
            get
            {
                return ResourceManager.GetString("UpdaterFailedMessage", resourceCulture);
            }
        }

        internal static string UpdaterPromptForUpdate
        {
            get
            {
                return ResourceManager.GetString("UpdaterPromptForUpdate", resourceCulture);
            }
        }

        internal static string UpdaterUpdateAvailable
        {
            get
            {
                return ResourceManager.GetString("UpdaterUpdateAvailable", resourceCulture);
            }
        }

        internal static string UserRoleAdministrator
        {
            get
            {
                return ResourceManager.GetString("UserRoleAdministrator", resourceCulture);
            }
        }

        internal static string UserRoleDefault
        {
            get
            {
                return ResourceManager.GetString("UserRoleDefault", resourceCulture);
            }
        }

        internal static string ValidationErrorInvalidEMail
        {
            get
            {
                return ResourceManager.GetString("ValidationErrorInvalidEMail", resourceCulture);
            }
        }

        internal static string ValidationErrorNumericRange
        {
            get
            {
                return ResourceManager.GetString("ValidationErrorNumericRange", resourceCulture);
            }
        }

        internal static string ValidationErrorRegularExpression
        {
            get
            {
                return ResourceManager.GetString("ValidationErrorRegularExpression", resourceCulture);
            }
        }

        internal static string ValidationErrorRequired
        {
            get
            {
                return ResourceManager.GetString("ValidationErrorRequired", resourceCulture);
            }
        }

        internal static string ValidationErrorStringLength
        {
            get
            {
                return ResourceManager.GetString("ValidationErrorStringLength", resourceCulture);
            }
        }

        internal static string ValidationErrorStringLengthInBytes
        {
            get
            {
                return ResourceManager.GetString("ValidationErrorStringLengthInBytes", resourceCulture);
            }
        }

        internal static string ValidationErrorStringLengthInRange
        {
            get
            {
                return ResourceManager.GetString("ValidationErrorStringLengthInRange", resourceCulture);
            }
        }

        internal static string ViewLogs
        {
            get
            {
                return ResourceManager.GetString("ViewLogs", resourceCulture);
            }
        }

        internal static string VoiceAmplificationType_VOICE_ALWAYS_AMPLIFY
        {
            get
            {
                return ResourceManager.GetString("VoiceAmplificationType_VOICE_ALWAYS_AMPLIFY", resourceCulture);
            }
        }

        internal static string VoiceAmplificationType_VOICE_ALWAYS_WHEN_DONNED
        {
            get
            {
                return ResourceManager.GetString("VoiceAmplificationType_VOICE_ALWAYS_WHEN_DONNED", resourceCulture);
            }
        }

        internal static string VoiceAmplificationType_VOICE_AUTO_AMPLIFY
        {
            get
            {
                return ResourceManager.GetString("VoiceAmplificationType_VOICE_AUTO_AMPLIFY", resourceCulture);
            }
        }

        internal static string VoiceAmplificationType_VOICE_NEVER_AMPLIFY
        {
            get
            {
                return ResourceManager.GetString("VoiceAmplificationType_VOICE_NEVER_AMPLIFY", resourceCulture);
            }
        }

        internal static string WifiMode_Client
        {
            get
            {
                return ResourceManager.GetString("WifiMode_Client", resourceCulture);
            }
        }

        internal static string WifiMode_Hotspot
        {
            get
            {
                return ResourceManager.GetString("WifiMode_Hotspot", resourceCulture);
            }
        }

        internal static string WriteAlphaLinkButton
        {
            get
            {
                return ResourceManager.GetString("WriteAlphaLinkButton", resourceCulture);
            }
        }

        internal static string WriteAlphaLinkButtonM7
        {
            get
            {
                return ResourceManager.GetString("WriteAlphaLinkButtonM7", resourceCulture);
            }
        }

        internal static string WriteAlphaTagButton
        {
            get
            {
                return ResourceManager.GetString("WriteAlphaTagButton", resourceCulture);
            }
        }

        internal static string WriteG1ConfigurationButton
        {
            get
            {
                return ResourceManager.GetString("WriteG1ConfigurationButton", resourceCulture);
            }
        }

        internal static string WriteG1TagButton
        {
            get
            {
                return ResourceManager.GetString("WriteG1TagButton", resourceCulture);
            }
        }

        internal static string WriteM1ConfigurationButton
        {
            get
            {
                return ResourceManager.GetString("WriteM1ConfigurationButton", resourceCulture);
            }
        }

        internal static string WriteM1TagButton
        {
            get
            {
                return ResourceManager.GetString("WriteM1TagButton", resourceCulture);
            }
        }

        internal static string WriteSlsButton
        {
            get
            {
                return ResourceManager.GetString("WriteSlsButton", resourceCulture);
            }
        }

        internal static string YearMustBe2000OrGreaterFormat
        {
            get
            {
                return ResourceManager.GetString("YearMustBe2000OrGreaterFormat", resourceCulture);
            }
        }
    }
}
