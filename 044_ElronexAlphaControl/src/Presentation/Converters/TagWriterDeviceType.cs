namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Device types as used by the presentation converters.
    /// </summary>
    public enum TagWriterDeviceType
    {
        /// <summary>
        /// Unknown device type
        /// </summary>
        Unknown,

        /// <summary>
        /// ELRONEX AlphaTagWriter
        /// </summary>
        AlphaTagWriter,

        /// <summary>
        /// ELRONEX FireHawk M7 tag writer
        /// </summary>
        FirehawkM7,
    }
}
