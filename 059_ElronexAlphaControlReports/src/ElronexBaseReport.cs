/*
 * Builds a DevExpress report base with a logo-and-title header and a page footer showing page
 * numbers, the date, the current user and the organisation. The constructor creates the layout and
 * takes the user and organisation from ReportInformation's shared instance; SetUserName and
 * SetOrganisation can replace them at any point before printing. At BeforePrint the whole control
 * tree is translated from resources, and then the two stored values are written into their labels.
 * GetReportName and GetReportDescription read the header labels, so callers can list a report
 * without rendering it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Elronex.AlphaControl.Reports.Controls;
using Elronex.AlphaControl.Reports.Exceptions;
using Elronex.AlphaControl.Reports.Properties;

namespace Elronex.AlphaControl.Reports
{
    /// <summary>
    ///     In charge of creating base AlphaControl report
    /// </summary>
    public class ElronexBaseReport : XtraReport
    {
        /// <summary>
        ///     Field to hold user display name
        /// </summary>
        private string _userDisplayName;

        /// <summary>
        ///     Field to hold end user's organisation
        /// </summary>
        private string _userOrganisation;


        /// <summary>
        ///     Initializes a new instance of the <see cref="ElronexBaseReport" /> class.
        /// </summary>
        public ElronexBaseReport()
        {
            // InitializeComponent must run first, because it creates every label the rest of the
            // class reads and wires up the BeforePrint handler.
            InitializeComponent();
            // These are only defaults. The fields are copied into labels at print time, so a later
            // SetUserName or SetOrganisation call still takes effect.
            _userDisplayName = Domain.ReportInformation.Instance.UserDisplayName;
            _userOrganisation = Domain.ReportInformation.Instance.CustomerOrganisation;
        }

        /// <summary>
        ///     Calls the dispose base method and dispose container.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            // Only the managed path (disposing true) disposes the designer container; a call with
            // disposing false goes straight to the base.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Gets the name of the report.
        /// </summary>
        /// <returns></returns>
        public string GetReportName()
        {
            // A resource key takes precedence over the label text, and the text is used only when
            // the key is null or empty. With the designer values (key null, text "Put the report
            // name here"), a subclass that changes neither gets that placeholder back. This
            // fallback string is returned only when both key and text are empty.
            var reportName = "Unknown Report";

            if (lblReportHeader != null)
            {
                if (!string.IsNullOrEmpty(lblReportHeader.ResourceKey))
                {
                    reportName = Properties.Resources.ResourceManager.GetString(lblReportHeader.ResourceKey);
                }
                else if (!string.IsNullOrEmpty(lblReportHeader.Text))
                {
                    reportName = lblReportHeader.Text;
                }
            }
            return reportName;
        }

        /// <summary>
        ///     Gets the report description.
        /// </summary>
        /// <returns></returns>
        public string GetReportDescription()
        {
            // Uses the same lookup order as GetReportName. The description label is hidden in the
            // layout and only carries this metadata, so an unchanged subclass returns "Description
            // Label, not shown in Report".
            var reportDescription = "Unknown Description";

            if (lblReportDescription != null)
            {
                if (!string.IsNullOrEmpty(lblReportDescription.ResourceKey))
                {
                    reportDescription = Properties.Resources.ResourceManager.GetString(lblReportDescription.ResourceKey);
                }
                else if (!string.IsNullOrEmpty(lblReportDescription.Text))
                {
                    reportDescription = lblReportDescription.Text;
                }
            }
            return reportDescription;
        }

        /// <summary>
        ///     Sets the data source.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        public void SetDataSource(IEnumerable<object> dataSource)
        {
            // The base layout's Detail band holds no controls, so derived reports must add
            // whatever fields bind to this source.
            DataSource = dataSource;
        }

        /// <summary>
        ///     Set a user name on the report. This should be the text that
        ///     is to appear under the "Current User" caption in the report
        ///     footer.
        /// </summary>
        /// <param name="value">User display name</param>
        public void SetUserName(string value)
        {
            // The value is only stored here; the footer label receives it at BeforePrint.
            _userDisplayName = value;
        }

        /// <summary>
        ///     Set the organisation name. This should be the text that
        ///     is to appear under customer organisation caption in the
        ///     report footer.
        /// </summary>
        /// <param name="value">Customer's organizationname</param>
        public void SetOrganisation(string value)
        {
            // The value is only stored here; it is written to the header's organisation label at
            // BeforePrint.
            _userOrganisation = value;
        }

        /// <summary>
        ///     Handles the BeforePrint event of the report control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PrintEventArgs" /> instance containing the event data.</param>
        private void ElronexBaseReport_BeforePrint(object sender, PrintEventArgs e)
        {
            // The sender is expected to be this report. Its Controls collection holds the bands,
            // so translation starts at band level and reaches their labels through recursion.
            var report = sender as XtraReport;
            TranslateControlCollection(report.Controls);
            // This runs after translation, so these runtime values overwrite anything the resource
            // lookup may have put into the two labels.
            lblCurrentUser.Text = _userDisplayName;
            lblCustomerOrganisation.Text = _userOrganisation;
        }

        /// <summary>
        ///     Helper method to recursively loop through a collection of controls and translate
        /// </summary>
        /// <param name="xRControlCollection"></param>
        protected void TranslateControlCollection(XRControlCollection xRControlCollection)
        {
            // The walk is depth-first, and a control's children are translated before the control
            // itself. For example, the PageFooter band's page info and current-user caption are
            // handled when PageFooter is visited.
            foreach (XRControl control in xRControlCollection)
            {
                if (control.Controls.Count > 0)
                {
                    TranslateControlCollection(control.Controls);
                }

                //Only set the text of the labels which have resource keys
                if (control is ILanguageControl)
                {
                    var c = control as ILanguageControl;
                    // Controls with no key keep their designer text, such as the header title and
                    // organisation label, whose keys are null.
                    if (!(string.IsNullOrEmpty(c.ResourceKey)))
                    {
                        try
                        {
                            // For example, the footer caption with key
                            // "ElronexBaseReport_CurrentUser" gets that resource's string for the
                            // current UI culture in place of "Current user:".
                            c.Text = Properties.Resources.ResourceManager.GetString(c.ResourceKey);
                        }
                        catch (Exception ex)
                        {
                            // Any lookup failure is rethrown with the failing control and the
                            // current culture attached, which stops the rest of the translation
                            // pass and the print.
                            throw new TranslationException(control, CultureInfo.CurrentCulture, ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        ///     The top margin
        /// </summary>
        private TopMarginBand TopMargin;

        /// <summary>
        /// The bottom margin
        /// </summary>
        private BottomMarginBand BottomMargin;

        /// <summary>
        ///     The report header
        /// </summary>
        private ReportHeaderBand ReportHeader;


        /// <summary>
        ///     The logo on the report
        /// </summary>
        protected XRPictureBox xrPictureBox2;

        /// <summary>
        ///     The report header
        /// </summary>
        protected XRLanguageLabel lblReportHeader;

        /// <summary>
        ///     The detail
        /// </summary>
        protected DetailBand Detail;

        /// <summary>
        /// The report footer
        /// </summary>
        protected ReportFooterBand ReportFooter;

        /// <summary>
        ///     The page footer
        /// </summary>
        private PageFooterBand PageFooter;

        /// <summary>
        ///     The info date
        /// </summary>
        private XRPageInfo infoDate;

        /// <summary>
        ///     Gets the label
        /// </summary>
        protected XRLanguageLabel xrLabel1;

        /// <summary>
        ///     The label that displays the customer's organisation
        /// </summary>
        protected XRLanguageLabel lblCustomerOrganisation;

        /// <summary>
        ///     The label preceeding the user display name
        /// </summary>
        private XRLanguageLabel lblCurrentUserLabel;

        /// <summary>
        ///     The label that displays the current user
        /// </summary>
        private XRLabel lblCurrentUser;

        /// <summary>
        ///     The label that gives a breif description of what the report does
        /// </summary>
        protected XRLanguageLabel lblReportDescription;

        /// <summary>
        ///     A line near bottom of header
        /// </summary>
        protected XRLine xrLine2;

        /// <summary>
        /// The language page information
        /// </summary>
        protected XRLanguagePageInfo xrLanguagePageInfo1;

        /// <summary>
        ///     The line in the pageFooter
        /// </summary>
        protected XRLine xrLine1;

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof (ElronexBaseReport));
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            ReportHeader = new ReportHeaderBand();
            lblReportDescription = new XRLanguageLabel();
            xrLine2 = new XRLine();
            lblCustomerOrganisation = new XRLanguageLabel();
            lblReportHeader = new XRLanguageLabel();
            xrPictureBox2 = new XRPictureBox();
            ReportFooter = new ReportFooterBand();
            PageFooter = new PageFooterBand();
            xrLanguagePageInfo1 = new XRLanguagePageInfo();
            lblCurrentUserLabel = new XRLanguageLabel();
            lblCurrentUser = new XRLabel();
            xrLine1 = new XRLine();
            infoDate = new XRPageInfo();
            xrLabel1 = new XRLanguageLabel();
            ((ISupportInitialize) (this)).BeginInit();
            // 
            // Detail
            // 
            Detail.HeightF = 50F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            TopMargin.HeightF = 45F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.HeightF = 20F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new XRControl[] {
                            lblReportDescription,
                            xrLine2,
                            lblCustomerOrganisation,
                            lblReportHeader,
                            xrPictureBox2});
            ReportHeader.HeightF = 160.2917F;
            ReportHeader.Name = "ReportHeader";
            // 
            // lblReportDescription
            // 
            lblReportDescription.CanGrow = false;
            lblReportDescription.LocationFloat = new DevExpress.Utils.PointFloat(10.00001F, 37.45834F);
            lblReportDescription.Name = "lblReportDescription";
            lblReportDescription.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            lblReportDescription.ResourceKey = null;
            lblReportDescription.SizeF = new SizeF(288.9584F, 23F);
            lblReportDescription.Text = "Description Label, not shown in Report";
            lblReportDescription.Visible = false;
            // 
            // xrLine2
            // 
            xrLine2.BorderColor = Color.FromArgb(((int) (((byte) (80)))), ((int) (((byte) (80)))), ((int) (((byte) (80)))));
            xrLine2.BorderWidth = 1F;
            xrLine2.ForeColor = Color.FromArgb(((int) (((byte) (80)))), ((int) (((byte) (80)))), ((int) (((byte) (80)))));
            xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 141F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new SizeF(649.9999F, 16.66667F);
            xrLine2.StylePriority.UseBorderColor = false;
            xrLine2.StylePriority.UseBorderWidth = false;
            xrLine2.StylePriority.UseForeColor = false;
            // 
            // lblCustomerOrganisation
            // 
            lblCustomerOrganisation.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Point,
                                                    ((byte) (0)));
            lblCustomerOrganisation.ForeColor = Color.FromArgb(((int) (((byte) (80)))), ((int) (((byte) (80)))),
                                                               ((int) (((byte) (80)))));
            lblCustomerOrganisation.LocationFloat = new DevExpress.Utils.PointFloat(0F, 118F);
            lblCustomerOrganisation.Name = "lblCustomerOrganisation";
            lblCustomerOrganisation.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            lblCustomerOrganisation.ResourceKey = null;
            lblCustomerOrganisation.SizeF = new SizeF(649.9999F, 23F);
            lblCustomerOrganisation.StylePriority.UseFont = false;
            lblCustomerOrganisation.StylePriority.UseForeColor = false;
            lblCustomerOrganisation.Text = "[Customer organisation]";
            // 
            // lblReportHeader
            // 
            lblReportHeader.Font = new Font("Arial", 16F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
            lblReportHeader.ForeColor = Color.FromArgb(((int) (((byte) (80)))), ((int) (((byte) (80)))),
                                                       ((int) (((byte) (80)))));
            lblReportHeader.LocationFloat = new DevExpress.Utils.PointFloat(0.0001271566F, 95.00002F);
            lblReportHeader.Name = "lblReportHeader";
            lblReportHeader.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            lblReportHeader.ResourceKey = null;
            lblReportHeader.SizeF = new SizeF(649.9999F, 23F);
            lblReportHeader.StylePriority.UseFont = false;
            lblReportHeader.StylePriority.UseForeColor = false;
            lblReportHeader.Tag = "translate";
            lblReportHeader.Text = "Put the report name here";
            // 
            // xrPictureBox2
            // 
            xrPictureBox2.Image = ((Image) (resources.GetObject("xrPictureBox2.Image")));
            xrPictureBox2.LocationFloat = new DevExpress.Utils.PointFloat(466.6667F, 0F);
            xrPictureBox2.Name = "xrPictureBox2";
            xrPictureBox2.SizeF = new SizeF(183.3333F, 83.33331F);
            xrPictureBox2.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // ReportFooter
            // 
            ReportFooter.HeightF = 25F;
            ReportFooter.Name = "ReportFooter";
            ReportFooter.PrintAtBottom = true;
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] {
                            xrLanguagePageInfo1,
                            lblCurrentUserLabel,
                            lblCurrentUser,
                            xrLine1,
                            infoDate,
                            xrLabel1});
            PageFooter.HeightF = 69.87495F;
            PageFooter.Name = "PageFooter";
            // 
            // xrLanguagePageInfo1
            // 
            xrLanguagePageInfo1.Format = "Page {0} of {1}";
            xrLanguagePageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(499.9999F, 16.66667F);
            xrLanguagePageInfo1.Name = "xrLanguagePageInfo1";
            xrLanguagePageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLanguagePageInfo1.ResourceKey = "ElronexBaseReport_PageXofY";
            xrLanguagePageInfo1.SizeF = new SizeF(150F, 23F);
            xrLanguagePageInfo1.StylePriority.UseTextAlignment = false;
            xrLanguagePageInfo1.Text = "Page {0} of {1}";
            xrLanguagePageInfo1.TextAlignment = TextAlignment.MiddleRight;
            // 
            // lblCurrentUserLabel
            // 
            lblCurrentUserLabel.AutoWidth = true;
            lblCurrentUserLabel.CanShrink = true;
            lblCurrentUserLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 16.66667F);
            lblCurrentUserLabel.Name = "lblCurrentUserLabel";
            lblCurrentUserLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            lblCurrentUserLabel.ResourceKey = "ElronexBaseReport_CurrentUser";
            lblCurrentUserLabel.SizeF = new SizeF(86.45843F, 23F);
            lblCurrentUserLabel.Text = "Current user:";
            // 
            // lblCurrentUser
            // 
            lblCurrentUser.AutoWidth = true;
            lblCurrentUser.LocationFloat = new DevExpress.Utils.PointFloat(86.45843F, 16.66667F);
            lblCurrentUser.Name = "lblCurrentUser";
            lblCurrentUser.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            lblCurrentUser.SizeF = new SizeF(113.5417F, 23F);
            lblCurrentUser.Text = "[UserDisplayName]";
            lblCurrentUser.WordWrap = false;
            // 
            // xrLine1
            // 
            xrLine1.BorderColor = Color.FromArgb(((int) (((byte) (80)))), ((int) (((byte) (80)))), ((int) (((byte) (80)))));
            xrLine1.BorderWidth = 1F;
            xrLine1.ForeColor = Color.FromArgb(((int) (((byte) (80)))), ((int) (((byte) (80)))), ((int) (((byte) (80)))));
            xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(649.9999F, 16.66667F);
            xrLine1.StylePriority.UseBorderColor = false;
            xrLine1.StylePriority.UseBorderWidth = false;
            xrLine1.StylePriority.UseForeColor = false;
            // 
            // infoDate
            // 
            infoDate.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            infoDate.LocationFloat = new DevExpress.Utils.PointFloat(0.0001271566F, 39.66668F);
            infoDate.Name = "infoDate";
            infoDate.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            infoDate.PageInfo = PageInfo.DateTime;
            infoDate.SizeF = new SizeF(200F, 23F);
            infoDate.StylePriority.UseFont = false;
            infoDate.StylePriority.UseTextAlignment = false;
            infoDate.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel1
            // 
            xrLabel1.Font = new Font("Arial", 8F, FontStyle.Underline, GraphicsUnit.Point, ((byte) (0)));
            xrLabel1.ForeColor = Color.Blue;
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(499.9999F, 39.66668F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.ResourceKey = null;
            xrLabel1.SizeF = new SizeF(150F, 23F);
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseForeColor = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "www.vendor.example";
            xrLabel1.TextAlignment = TextAlignment.BottomRight;
            // 
            // ElronexBaseReport
            // 
            Bands.AddRange(new Band[] {
                            Detail,
                            TopMargin,
                            BottomMargin,
                            ReportHeader,
                            ReportFooter,
                            PageFooter});
            Font = new Font("Arial", 10F);
            Margins = new Margins(100, 100, 45, 20);
            Version = "13.1";
            BeforePrint += ElronexBaseReport_BeforePrint;
            ((ISupportInitialize) (this)).EndInit();
        }
    }
}
