namespace Elronex.AlphaControl.Domain.Models
{
    /// <summary>
    /// Sound and state settings for one alarm type.
    /// </summary>
    public class AlarmSettingModel
    {
        public int TypeId { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsPaused { get; set; }

        public bool IsPlaying { get; set; }

        public string FileName { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Shared placeholder with TypeId -1 for alarms that have no settings. It is a single
        /// mutable static instance, so changing it affects every user of it.
        /// </summary>
        public static AlarmSettingModel Missing = new AlarmSettingModel()
                                                      {
                                                          Description = "Missing",
                                                          FileName = "Missing",
                                                          TypeId = -1
                                                      };
    }

    /// <summary>
    /// Gives access to the alarm settings of an item.
    /// </summary>
    public interface IAlarmSettings
    {
        AlarmSettingModel Settings { get; }
    }
}
