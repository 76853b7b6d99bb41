/*
 * A source of settings page entries, together with the SettingMenuPage ids those entries use. None
 * is the zero default. Members take implicit numbers in declaration order, so inserting one
 * renumbers every member after it.
 */
using System.Collections.Generic;

namespace Elronex.AlphaControl.Application.ViewModels.Settings
{
    public interface ISettingsSubViewItems
    {
        IEnumerable<ISettingsSubViewItem> Items { get; }
    }

    public enum SettingMenuPage
    {
        None,
        MyAccount,
        Users,
        AlphaControlCommon,
        AlphaControlCylinderDefaults,
        AlphaControlGasDefaults,
        AlphaControlAlarmSettings,
        AlphaControlAltairSettings,
        AlphaControlTeamSettings,
        AlphaControlOrderSettings,
        AlphaControlLevelSettings,
        AlphaControlSectorSettings,
        AlphaControlPeopleSettings,
        AlphaControlKeywordsSettings,
        GeneralCommonSettings,
        SystemService,
        SystemLicense,
        SystemTeamviewer
    }
}
