/*
 * Check box report control that adds a ResourceKey string, shown in the designer's Data category,
 * bindable, and with an empty string as its designer default.
 */
using DevExpress.XtraReports;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;
using System.ComponentModel;

namespace Elronex.AlphaControl.Reports.Controls
{
    public class XRLanguageCheckbox : XRCheckBox, ILanguageControl
    {
        [SRCategory(ReportStringId.UD_Data)]
        [DefaultValue("")]
        [Bindable(true)]
        public string ResourceKey { get; set; }

        public XRLanguageCheckbox()
        {
        }
    }
}
