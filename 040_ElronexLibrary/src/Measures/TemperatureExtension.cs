namespace Elronex.Library.Measures
{
    /// <summary>
    /// Representing enum for temperature scale - eg. temperature can be in Celsius or Fahrenheit or Kelvin
    /// </summary>
    public static class TemperatureExtension
    {
        /// <summary>
        /// Returns the unit symbol. Unknown scales give an empty string instead of null.
        /// </summary>
        public static string Scale(this TemperatureScale scale)
        {
            switch (scale)
            {                
                case TemperatureScale.Celsius:
                    return "°C";
                case TemperatureScale.Fahrenheit:
                    return "°F";
                case TemperatureScale.Kelvin:
                    return "K";                
            }
            return string.Empty;
        }
    }
}
