namespace Elronex.AlphaControl.Application.ViewModels.Settings
{
    /// <summary>
    /// State the settings screens share with the shell: whether a settings page holds unsaved
    /// changes, and whether closing the application must wait for the user.
    /// </summary>
    public class SettingsSingleton
    {
        private static readonly SettingsSingleton _instance = new SettingsSingleton();

        private SettingsSingleton()
        {
        }

        public static SettingsSingleton Instance
        {
            get { return _instance; }
        }

        public bool UnsavedDataAvailable { get; set; }

        public bool PreventClose { get; set; }
    }
}
