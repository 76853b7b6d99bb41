namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// All parts which are updatable
    /// </summary>
    public enum UpdatablePart
    {
        /// <summary>
        /// The extractor and loader never assign Unknown; they only assign the six named parts.
        /// </summary>
        Unknown = 0,
        PowerModule = 1,
        ControlModule = 2,
        SecondStageModule = 3,
        ControlModule_Graphics = 4,
        TicModule = 5,
        TicModule_Data = 6
    }
}
