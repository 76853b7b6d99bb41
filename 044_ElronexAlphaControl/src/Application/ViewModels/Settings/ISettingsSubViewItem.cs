/*
 * A settings page entry gives its menu group and page plus the view to show; groups are User,
 * AlphaControl, General or System.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Settings
{
    public interface ISettingsSubViewItem
    {
        SettingMenuGroup Group { get; }

        SettingMenuPage Page { get; }

        object GetView();
    }

    public enum SettingMenuGroup
    {
        User,
        AlphaControl,
        General,
        System
    }
}
