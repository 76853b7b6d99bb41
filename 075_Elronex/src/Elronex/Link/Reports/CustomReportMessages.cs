/*
 * Supplies the ReportViewer control's toolbar, menu and prompt text from the application's
 * localized resources by implementing IReportViewerMessages. Each property looks its key up
 * through ResourceStrings on every read, with nothing cached in this class. Several tooltip and
 * menu-text pairs read one shared key, so each pair shows the same wording.
 */
using System.Text;
using Microsoft.Reporting.WinForms;
using Elronex.Internationalization;

namespace Elronex.Link.Reports
{
    public class CustomReportMessages : IReportViewerMessages
    {
        #region IReportViewerMessages Members

        /// <summary>
        /// Shares resBack with BackMenuItemText, so changing that one key changes both.
        /// </summary>
        public string BackButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resBack");
            }
        }

        public string BackMenuItemText
        {
            get
            {
                return ResourceStrings.GetString("resBack");
            }
        }

        /// <summary>
        /// Reads resUnavailable rather than a key named after credentials.
        /// </summary>
        public string ChangeCredentialsText
        {
            get
            {
                return ResourceStrings.GetString("resUnavailable");
            }
        }

        public string CurrentPageTextBoxToolTip
        {
            get
            {
                return ResourceStrings.GetString("resCurrentPage");
            }
        }

        /// <summary>
        /// resDocumentMap serves both this tooltip and the menu item below.
        /// </summary>
        public string DocumentMapButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resDocumentMap");
            }
        }

        public string DocumentMapMenuItemText
        {
            get
            {
                return ResourceStrings.GetString("resDocumentMap");
            }
        }

        /// <summary>
        /// resExport serves both this tooltip and the menu item below.
        /// </summary>
        public string ExportButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resExport");
            }
        }

        public string ExportMenuItemText
        {
            get
            {
                return ResourceStrings.GetString("resExport");
            }
        }

        /// <summary>
        /// Paired with TrueValueText further down; each reads its own key.
        /// </summary>
        public string FalseValueText
        {
            get
            {
                return ResourceStrings.GetString("resFalseValue");
            }
        }

        /// <summary>
        /// resFind is used for both the button's text and its tooltip.
        /// </summary>
        public string FindButtonText
        {
            get
            {
                return ResourceStrings.GetString("resFind");
            }
        }

        public string FindButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resFind");
            }
        }

        /// <summary>
        /// resFindNext is used for both the button's text and its tooltip.
        /// </summary>
        public string FindNextButtonText
        {
            get
            {
                return ResourceStrings.GetString("resFindNext");
            }
        }

        public string FindNextButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resFindNext");
            }
        }

        /// <summary>
        /// The four page-navigation tooltips each read a separate key.
        /// </summary>
        public string FirstPageButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resFirstPage");
            }
        }

        public string LastPageButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resLastPage");
            }
        }

        public string NextPageButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resNextPage");
            }
        }

        /// <summary>
        /// Reads a different key from TextNotFound, so the two search outcomes can carry different
        /// wording.
        /// </summary>
        public string NoMoreMatches
        {
            get
            {
                return ResourceStrings.GetString("resNoMoreMatches");
            }
        }

        /// <summary>
        /// resNull is shared by the check box text and tooltip, while NullValueText reads
        /// resNullValue.
        /// </summary>
        public string NullCheckBoxText
        {
            get
            {
                return ResourceStrings.GetString("resNull");
            }
        }

        public string NullCheckBoxToolTip
        {
            get
            {
                return ResourceStrings.GetString("resNull");
            }
        }

        public string NullValueText
        {
            get
            {
                return ResourceStrings.GetString("resNullValue");
            }
        }

        /// <summary>
        /// The total page count tooltip reads its own key, resTotalPages, in TotalPagesToolTip.
        /// </summary>
        public string PageOf
        {
            get
            {
                return ResourceStrings.GetString("resPageOf");
            }
        }

        /// <summary>
        /// resPageSetup serves both this tooltip and the menu item below.
        /// </summary>
        public string PageSetupButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resPageSetup");
            }
        }

        public string PageSetupMenuItemText
        {
            get
            {
                return ResourceStrings.GetString("resPageSetup");
            }
        }

        public string ParameterAreaButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resParameters");
            }
        }

        /// <summary>
        /// Paired with UserNamePrompt, which reads resUserNamePrompt.
        /// </summary>
        public string PasswordPrompt
        {
            get
            {
                return ResourceStrings.GetString("resPasswordPrompt");
            }
        }

        public string PreviousPageButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resPreviousPage");
            }
        }

        /// <summary>
        /// resPrint is read here and by PrintMenuItemText, not by the print layout properties
        /// between them.
        /// </summary>
        public string PrintButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resPrint");
            }
        }

        /// <summary>
        /// resPrintLayout serves both this tooltip and the menu item below.
        /// </summary>
        public string PrintLayoutButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resPrintLayout");
            }
        }

        public string PrintLayoutMenuItemText
        {
            get
            {
                return ResourceStrings.GetString("resPrintLayout");
            }
        }

        public string PrintMenuItemText
        {
            get
            {
                return ResourceStrings.GetString("resPrint");
            }
        }

        public string ProgressText
        {
            get
            {
                return ResourceStrings.GetString("resReportProcessing");
            }
        }

        /// <summary>
        /// resRefresh serves both this tooltip and the menu item below.
        /// </summary>
        public string RefreshButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resRefresh");
            }
        }

        public string RefreshMenuItemText
        {
            get
            {
                return ResourceStrings.GetString("resRefresh");
            }
        }

        public string SearchTextBoxToolTip
        {
            get
            {
                return ResourceStrings.GetString("resSearch");
            }
        }

        public string SelectAValue
        {
            get
            {
                return ResourceStrings.GetString("resSelectAValue");
            }
        }

        public string SelectAll
        {
            get
            {
                return ResourceStrings.GetString("resSelectAll");
            }
        }

        /// <summary>
        /// resStop serves both this tooltip and the menu item below.
        /// </summary>
        public string StopButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resStop");
            }
        }

        public string StopMenuItemText
        {
            get
            {
                return ResourceStrings.GetString("resStop");
            }
        }

        public string TextNotFound
        {
            get
            {
                return ResourceStrings.GetString("resTextNotFound");
            }
        }

        public string TotalPagesToolTip
        {
            get
            {
                return ResourceStrings.GetString("resTotalPages");
            }
        }

        public string TrueValueText
        {
            get
            {
                return ResourceStrings.GetString("resTrueValue");
            }
        }

        public string UserNamePrompt
        {
            get
            {
                return ResourceStrings.GetString("resUserNamePrompt");
            }
        }

        /// <summary>
        /// resViewReport is used for both the button's text and its tooltip.
        /// </summary>
        public string ViewReportButtonText
        {
            get
            {
                return ResourceStrings.GetString("resViewReport");
            }
        }

        public string ViewReportButtonToolTip
        {
            get
            {
                return ResourceStrings.GetString("resViewReport");
            }
        }

        /// <summary>
        /// resZoom serves this tooltip and the menu item below, while the two zoom presets after
        /// them read their own keys.
        /// </summary>
        public string ZoomControlToolTip
        {
            get
            {
                return ResourceStrings.GetString("resZoom");
            }
        }

        public string ZoomMenuItemText
        {
            get
            {
                return ResourceStrings.GetString("resZoom");
            }
        }

        public string ZoomToPageWidth
        {
            get
            {
                return ResourceStrings.GetString("resZoomPageWidth");
            }
        }

        public string ZoomToWholePage
        {
            get
            {
                return ResourceStrings.GetString("resZoomWholePage");
            }
        }
        #endregion
        }
}
