/*
 * Temperature scales; the alias members share the values of Celsius and Fahrenheit.
 */
namespace Elronex.Library.Measures
{
    public enum TemperatureScale
    {
        Celsius,
        Fahrenheit,
        Kelvin,
        DegreeCelsius = Celsius,
        DegreeFahrenheit = Fahrenheit,
        Celius = Celsius
    }
}
