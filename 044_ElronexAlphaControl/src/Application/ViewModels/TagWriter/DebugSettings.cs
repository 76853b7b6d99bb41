using Elronex.Library.Settings;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter
{
    /// <summary>
    /// Developer switches read from the settings file; with UseMockDataForUserManagement set, the tag writer
    /// screens work without the database's user lists.
    /// </summary>
    [Setting(Name = "DebugSettings")]
    public class DebugSettings
    {
        public bool UseMockDataForUserManagement { get; set; }
    }
}
