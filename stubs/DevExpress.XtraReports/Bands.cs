// Stand-in for DevExpress.XtraReports (not served): the bands a report holds. A band is printed once or
// once per data row, as its kind says; its controls give one line of text each time it is printed.
using System.Collections.Generic;

namespace DevExpress.XtraReports.UI
{
    public enum XRColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }

    public class GroupField
    {
        public GroupField(string fieldName, XRColumnSortOrder sortOrder)
        {
            FieldName = fieldName;
            SortOrder = sortOrder;
        }

        public string FieldName { get; private set; }
        public XRColumnSortOrder SortOrder { get; private set; }
    }

    public class GroupFieldCollection : List<GroupField>
    {
    }

    public class Band : XRControl
    {
    }

    public class DetailBand : Band
    {
        public DetailBand()
        {
            SortFields = new GroupFieldCollection();
        }

        public bool KeepTogetherWithDetailReports { get; set; }

        /// <summary>Orders the rows the band prints.</summary>
        public GroupFieldCollection SortFields { get; private set; }
    }

    public class TopMarginBand : Band
    {
    }

    public class BottomMarginBand : Band
    {
    }

    public class ReportHeaderBand : Band
    {
    }

    public class ReportFooterBand : Band
    {
        public bool PrintAtBottom { get; set; }
    }

    public class PageHeaderBand : Band
    {
    }

    public class PageFooterBand : Band
    {
    }

    public class GroupHeaderBand : Band
    {
        public bool RepeatEveryPage { get; set; }
    }

    public class GroupFooterBand : Band
    {
    }

    /// <summary>Bands that hold other bands (a report, a detail report).</summary>
    public class XtraReportBase : Band
    {
        public XRControlCollection Bands => Controls;

        public object DataSource { get; set; }

        /// <summary>Path of the list this band prints, from the report's data source.</summary>
        public string DataMember { get; set; }

        /// <summary>Only the form "[Member] = 'Value'" or "[Member] &lt;&gt; 'Value'" is read.</summary>
        public string FilterString { get; set; }
    }

    /// <summary>Prints its bands once per item of the list its DataMember names in the current row.</summary>
    public class DetailReportBand : XtraReportBase
    {
        public int Level { get; set; }
    }
}
