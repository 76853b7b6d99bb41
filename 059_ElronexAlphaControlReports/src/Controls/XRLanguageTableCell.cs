/*
 * Table cell report control with a ResourceKey kept in a field and offered as bindable in the
 * designer's Data category.
 */
using DevExpress.XtraReports;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;
using System.ComponentModel;

namespace Elronex.AlphaControl.Reports.Controls
{
    public class XRLanguageTableCell : XRTableCell, ILanguageControl
    {
        /// <summary>
        /// Starts as null; DefaultValue("") only tells the designer which value counts as the
        /// default.
        /// </summary>
        private string resourceKey;

        [SRCategory(ReportStringId.UD_Data)]
        [DefaultValue("")]
        [Bindable(true)]
        [Description("The resource key to use for translation purpose.")]
        public string ResourceKey
        {
            get
            {
                return this.resourceKey;
            }
            set
            {
                this.resourceKey = value;
            }
        }

        public XRLanguageTableCell()
        {
        }
    }
}
