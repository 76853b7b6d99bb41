namespace Elronex.Stellar.Limits
{
    /// <summary>
    /// One entry of limits.xml: the low and high value a model allows for a gas, unit and kind of
    /// range. An empty model name applies to every model.
    /// </summary>
    public sealed class SensorLimitData
    {
        private SensorLimitData()
        {
        }

        public static SensorLimitData New(string modelName, string gasName, string unitName, RangeType rangeType, double lowLimit, double highLimit)
        {
            return new SensorLimitData
            {
                ModelName = modelName,
                GasName = gasName,
                UnitName = unitName,
                RangeType = rangeType,
                LowLimit = lowLimit,
                HighLimit = highLimit
            };
        }

        public string ModelName { get; private set; }
        public string GasName { get; private set; }
        public string UnitName { get; private set; }
        public RangeType RangeType { get; private set; }
        public double LowLimit { get; private set; }
        public double HighLimit { get; private set; }
    }
}
