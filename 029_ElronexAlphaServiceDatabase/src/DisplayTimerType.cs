namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// enumeration defines the available displayed timer types.
    /// </summary>
    public enum DisplayTimerType
    {
        /// <summary>
        /// remaining time.
        /// </summary>
        RemainingTime = 0,

        /// <summary>
        /// since started breathing.
        /// </summary>
        SinceStartedBreathing = 1,

        /// <summary>
        /// timer time.
        /// </summary>
        TimerCountDown = 2
    };
}
