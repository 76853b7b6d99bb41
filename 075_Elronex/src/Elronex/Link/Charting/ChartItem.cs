/*
 * Abstract base for one chart entry: its site, labels, line series, owning chart and alarm limits,
 * all held as public fields.
 */
using Nevron.Chart;

namespace Elronex.Link.Charting
{
    public abstract class ChartItem
    {
        public int Site;
        public string Label;
        public string UnitLabel;
        public NLineSeries DataSeries;
        public NChart Chart;

        public int AlarmLimit;
        public int DefaultAlarmLimit;
    }
}
