/*
 * Page-info report control with a ResourceKey, whose Text property reads and writes the page-info
 * format string.
 */
using DevExpress.XtraReports.UI;

namespace Elronex.AlphaControl.Reports.Controls
{
    public class XRLanguagePageInfo : XRPageInfo, ILanguageControl
    {
        public string ResourceKey { get; set; }

        /// <summary>
        /// Assigning Text, for example a translated string, replaces the Format pattern rather than
        /// setting a separate caption.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Format;
            }
            set
            {
                base.Format = value;
            }
        }

        public XRLanguagePageInfo()
        {
        }
    }
}
