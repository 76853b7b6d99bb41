namespace Elronex.Stellar.Data
{
    /// <summary>
    /// Limit controled by setpoint parameters
    /// </summary>
    public sealed class SetpointLimit
    {
        /// <summary>
        /// The constructor of SetpointLimit
        /// </summary>
        public SetpointLimit(byte site, short highLimit, short lowLimit, byte displayUnit)
        {
            Site = site;
            // Raw counts are scaled by the decoded display unit, e.g. a raw 500 with a multiplier
            // of 0.1 gives 50.0.
            HighLimit = highLimit * Elronex.Stellar.MeasureUnit.DisplayUnits.Decode(displayUnit);
            LowLimit = lowLimit * Elronex.Stellar.MeasureUnit.DisplayUnits.Decode(displayUnit);
            // The display unit is kept in its encoded byte form.
            DisplayUnit = displayUnit;
        }

        /// <summary>
        /// The highlimit of the transmitter
        /// </summary>
        public double HighLimit { get; private set; }

        /// <summary>
        /// The low limit of the transmitter
        /// </summary>
        public double LowLimit { get; private set; }

        /// <summary>
        /// The mounting site of the sensor
        /// </summary>
        public byte Site { get; private set; }

        /// <summary>
        /// The display unit of the limits
        /// </summary>
        public byte DisplayUnit { get; private set; }
    }
}
