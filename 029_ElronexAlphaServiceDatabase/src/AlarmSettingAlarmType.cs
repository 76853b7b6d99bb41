namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// this enumeration defines the available alarm types.
    /// </summary>
    public enum AlarmSettingAlarmType
    {
        /// <summary>
        /// ALARM bottle
        /// </summary>
        Alarm = 0,

        /// <summary>
        /// Altair 5 bottle
        /// </summary>
        Altair5 = 1
    };
}
