/*
 * Converts between raw A/D readings and temperatures in Celsius or Fahrenheit using one shared
 * read-only calibration table. Both methods clamp inputs below the first row or above the last row
 * to that row. They return a row's value directly on an exact match, and otherwise interpolate
 * linearly between the two rows that bracket the input.
 */
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Business_Infrastructure
{
  public class ConvertADTemperature
  {
    /// <summary>
    /// Each row is {Celsius, Fahrenheit, A/D}, and all three columns rise from row to row. The
    /// middle dimension has length one, so its index is always 0.
    /// </summary>
    private static readonly int[, ,] Temperatures = { { { 0, 32, 19 } }, { { 5, 41, 23 } }, { { 10, 50, 28 } }, { { 15, 59, 35 } }, { { 20, 68, 44 } },
                          { { 25, 77, 56 } }, { { 30, 86, 69 } }, { { 35, 95, 81 } }, { { 40, 104, 94 } }, { { 45, 113, 112 } }, { { 50, 122, 131 } },
                          { { 55, 131, 150 } }, { { 60, 140, 169 } }, { { 65, 149, 194 } }, { { 70, 158, 219 } }, { { 71, 160, 222 } }, { { 75, 167, 244 } },
                          { { 77, 171, 255 } } };

    public static int ConvertADToDegree(int ad, TemperatureScale tempScale)
    {
      // Any scale other than Celius selects the Fahrenheit column.
      var addition = (tempScale == TemperatureScale.Celius) ? 0 : 1;
      if (ad <= Temperatures[0, 0, 2])
      {
        return Temperatures[0, 0, addition];
      }

      // The first match has index at least 1, because any input below row 0's value has already
      // returned, so index - 1 is safe.
      for (var index = 0; index < Temperatures.GetLength(0); index++)
      {
        if (Temperatures[index, 0, 2] == ad)
        {
          return Temperatures[index, 0, addition];
        }
        else if (Temperatures[index, 0, 2] > ad)
        {
          // Example for ad 50 in Celsius: row 5 is the first above it, so g = 56 - 44 = 12, h = 25
          // - 20 = 5 and coefficient = 2.4. That gives (50 - 44) / 2.4 = 2.5, which
          // Convert.ToInt32 rounds to even as 2, giving 20 + 2 = 22.
          var g = Temperatures[index, 0, 2] - Temperatures[index - 1, 0, 2];
          var h = Temperatures[index, 0, addition] - Temperatures[index - 1, 0, addition];

          var coefficient = (decimal)g / h;

          return System.Convert.ToInt32((ad - Temperatures[index - 1, 0, 2]) / coefficient) + Temperatures[index - 1, 0, addition];
        }
      }

      // Readings above 255 fall through to the last row.
      return Temperatures[Temperatures.GetLength(0) - 1, 0, addition];
    }

    public static int ConvertDegreeToAD(int degree, bool celsius)
    {
      var addition = celsius ? 0 : 1;
      if (degree <= Temperatures[0, 0, addition])
      {
        return Temperatures[0, 0, 2];
      }

      for (var index = 0; index < Temperatures.GetLength(0); index++)
      {
        if (Temperatures[index, 0, addition] == degree)
        {
          return Temperatures[index, 0, 2];
        }
        else if (Temperatures[index, 0, addition] > degree)
        {
          var g = Temperatures[index, 0, 2] - Temperatures[index - 1, 0, 2];
          var h = Temperatures[index, 0, addition] - Temperatures[index - 1, 0, addition];

          var coefficient = (decimal)h / g;

          return System.Convert.ToInt32((degree - Temperatures[index - 1, 0, addition]) / coefficient) + Temperatures[index - 1, 0, 2];
        }
      }

      return Temperatures[Temperatures.GetLength(0) - 1, 0, 2];
    }
  }
}
