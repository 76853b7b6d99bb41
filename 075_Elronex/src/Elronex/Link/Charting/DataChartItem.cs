/*
 * Chart entry that sets the inherited site and label fields from its constructor and adds a Show
 * flag.
 */
namespace Elronex.Link.Charting
{
    public class DataChartItem : ChartItem
    {
        #region fields

        private bool show;

        #endregion

        #region constructor

        public DataChartItem(int site, string label, string unitlabel, bool dataAvailable)
        {
            Site = site;
            Label = label;
            UnitLabel = unitlabel;
            // Show starts as the data-availability argument, and only code inside this class can
            // change it.
            Show = dataAvailable;
        }

        #endregion

        #region properties

        public bool Show
        {
            get { return show; }
            private set { show = value; }
        }

        #endregion
    }
}
