/*
 * Holds a months-left count as a string for report binding. Setting a non-numeric string stores 0,
 * because TryParse zeroes its output.
 */
namespace Elronex.Link.Reports.ReportObjects
{
    public class RpAltairSessionData
    {
		private int months;

		public RpAltairSessionData(int monthsLeft)
		{
			this.months = monthsLeft;
        }
        public string MonthsLeft
        {
            get { return months.ToString(); }
            set { int.TryParse(value, out months); }
        }
    }
}
