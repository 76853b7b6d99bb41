namespace Elronex.Device.AlphaBase.Messages.IcmDetails
{
    /// <summary>
    /// Enumeration designating allowable Altair message types.
    /// </summary>
    public enum AltairMessageType : int
    {
        /// <summary>
        /// ALTAIR <see cref="IcmMessageAltairMeasurement"/>
        /// </summary>
        AltairMeasurement = 1,

        /// <summary>
        /// <see cref="IcmMessageAltairSensorConfiguration"/>
        /// </summary>
        AltairSensorConfiguration = 2,

        /// <summary>
        /// <see cref="IcmMessageAltairWait"/>
        /// </summary>
        AltairWait = 3,

        /// <summary>
        /// <see cref="IcmMessageAltairCalibration"/>
        /// </summary>
        AltairCalibration = 4,

        /// <summary>
        /// <see cref="IcmMessageAltairSerialId"/>
        /// </summary>
        AltairSerialId = 5,
    }
}
