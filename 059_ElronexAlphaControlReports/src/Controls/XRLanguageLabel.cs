/*
 * Report label that carries a ResourceKey next to its text, held in a plain field and stored on
 * set without any checks.
 */
using DevExpress.XtraReports;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;
using System.ComponentModel;

namespace Elronex.AlphaControl.Reports.Controls
{
    /// <summary>
    /// A data binding added without naming a property attaches to Text, so binding the label binds
    /// what it displays.
    /// </summary>
    [DefaultBindableProperty("Text")]
    public class XRLanguageLabel : XRLabel, ILanguageControl
    {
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

        public XRLanguageLabel()
        {
        }
    }
}
