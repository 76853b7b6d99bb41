namespace Elronex.AlphaControl.Reports {
    partial class ListAllUsersReport {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ListAllUsersReport));
            this.lblDataFirstName = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.lblDataLastName = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.xrCheckBox1 = new Elronex.AlphaControl.Reports.Controls.XRLanguageCheckbox();
            this.xrpicProfileImage = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrpicProfileFallBack = new DevExpress.XtraReports.UI.XRPictureBox();
            this.ShowFallbackProfileImage = new DevExpress.XtraReports.UI.FormattingRule();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrCheckBox2 = new Elronex.AlphaControl.Reports.Controls.XRLanguageCheckbox();
            this.lblDataUserName = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.lblFirstname = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.lblLastName = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.xrLabel2 = new Elronex.AlphaControl.Reports.Controls.XRLanguageLabel();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // lblReportHeader
            // 
            this.lblReportHeader.ResourceKey = "ListAllUsers_Header";
            this.lblReportHeader.StylePriority.UseFont = false;
            this.lblReportHeader.StylePriority.UseForeColor = false;
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblDataFirstName,
            this.lblDataLastName,
            this.xrCheckBox1,
            this.xrpicProfileImage,
            this.xrpicProfileFallBack,
            this.xrLine1,
            this.xrCheckBox2,
            this.lblDataUserName,
            this.lblFirstname,
            this.lblLastName,
            this.xrLabel2});
            this.Detail.HeightF = 130.2083F;
            // 
            // ReportFooter
            // 
            this.ReportFooter.HeightF = 54.58336F;
            // 
            // xrLabel1
            // 
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseForeColor = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            // 
            // lblCustomerOrganisation
            // 
            this.lblCustomerOrganisation.StylePriority.UseFont = false;
            this.lblCustomerOrganisation.StylePriority.UseForeColor = false;
            // 
            // lblReportDescription
            // 
            this.lblReportDescription.Text = "Example User Report";
            // 
            // lblDataFirstName
            // 
            this.lblDataFirstName.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "FirstName")});
            this.lblDataFirstName.LocationFloat = new DevExpress.Utils.PointFloat(250.0001F, 6.770844F);
            this.lblDataFirstName.Name = "lblDataFirstName";
            this.lblDataFirstName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblDataFirstName.ResourceKey = null;
            this.lblDataFirstName.SizeF = new System.Drawing.SizeF(332.2916F, 23F);
            this.lblDataFirstName.Text = "lblDataFirstName";
            // 
            // lblDataLastName
            // 
            this.lblDataLastName.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "LastName")});
            this.lblDataLastName.LocationFloat = new DevExpress.Utils.PointFloat(250.0002F, 29.77082F);
            this.lblDataLastName.Name = "lblDataLastName";
            this.lblDataLastName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblDataLastName.ResourceKey = null;
            this.lblDataLastName.SizeF = new System.Drawing.SizeF(332.2916F, 23F);
            this.lblDataLastName.Text = "lblDataLastName";
            // 
            // xrCheckBox1
            // 
            this.xrCheckBox1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("CheckState", null, "IsAdministrator")});
            this.xrCheckBox1.LocationFloat = new DevExpress.Utils.PointFloat(250.0002F, 83.77086F);
            this.xrCheckBox1.Name = "xrCheckBox1";
            this.xrCheckBox1.ResourceKey = "ListAllUsers_IsAdministrator";
            this.xrCheckBox1.SizeF = new System.Drawing.SizeF(159.375F, 23F);
            this.xrCheckBox1.Tag = "translate";
            this.xrCheckBox1.Text = "Is Administrator";
            // 
            // xrpicProfileImage
            // 
            this.xrpicProfileImage.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrpicProfileImage.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Image", null, "RawImage")});
            this.xrpicProfileImage.LocationFloat = new DevExpress.Utils.PointFloat(9.155273E-05F, 6.770844F);
            this.xrpicProfileImage.Name = "xrpicProfileImage";
            this.xrpicProfileImage.SizeF = new System.Drawing.SizeF(100F, 100F);
            this.xrpicProfileImage.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this.xrpicProfileImage.StylePriority.UseBorders = false;
            // 
            // xrpicProfileFallBack
            // 
            this.xrpicProfileFallBack.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrpicProfileFallBack.FormattingRules.Add(this.ShowFallbackProfileImage);
            this.xrpicProfileFallBack.Image = ((System.Drawing.Image)(resources.GetObject("xrpicProfileFallBack.Image")));
            this.xrpicProfileFallBack.LocationFloat = new DevExpress.Utils.PointFloat(9.155273E-05F, 6.770844F);
            this.xrpicProfileFallBack.Name = "xrpicProfileFallBack";
            this.xrpicProfileFallBack.SizeF = new System.Drawing.SizeF(100F, 100F);
            this.xrpicProfileFallBack.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this.xrpicProfileFallBack.StylePriority.UseBorders = false;
            this.xrpicProfileFallBack.Visible = false;
            // 
            // ShowFallbackProfileImage
            // 
            this.ShowFallbackProfileImage.Condition = "IsNullOrEmpty([RawImage])";
            this.ShowFallbackProfileImage.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.ShowFallbackProfileImage.Name = "ShowFallbackProfileImage";
            // 
            // xrLine1
            // 
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(9.155273E-05F, 113.9791F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(649.9998F, 9.458351F);
            // 
            // xrCheckBox2
            // 
            this.xrCheckBox2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("CheckState", null, "IsDeactivated")});
            this.xrCheckBox2.LocationFloat = new DevExpress.Utils.PointFloat(423.9584F, 83.77086F);
            this.xrCheckBox2.Name = "xrCheckBox2";
            this.xrCheckBox2.ResourceKey = "ListAllUsers_IsDeactivated";
            this.xrCheckBox2.SizeF = new System.Drawing.SizeF(158.3332F, 23F);
            this.xrCheckBox2.Text = "Is Deactivated";
            // 
            // lblDataUserName
            // 
            this.lblDataUserName.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "UserDisplayName")});
            this.lblDataUserName.LocationFloat = new DevExpress.Utils.PointFloat(250.0002F, 52.77081F);
            this.lblDataUserName.Name = "lblDataUserName";
            this.lblDataUserName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblDataUserName.ResourceKey = null;
            this.lblDataUserName.SizeF = new System.Drawing.SizeF(332.2916F, 23F);
            this.lblDataUserName.Text = "lblDataUserName";
            // 
            // lblFirstname
            // 
            this.lblFirstname.LocationFloat = new DevExpress.Utils.PointFloat(126.0418F, 6.770844F);
            this.lblFirstname.Name = "lblFirstname";
            this.lblFirstname.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblFirstname.ResourceKey = "ListAllUser_FirstName";
            this.lblFirstname.SizeF = new System.Drawing.SizeF(100F, 23F);
            this.lblFirstname.Text = "First name";
            // 
            // lblLastName
            // 
            this.lblLastName.LocationFloat = new DevExpress.Utils.PointFloat(126.0418F, 29.77082F);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblLastName.ResourceKey = "ListAllUser_LastName";
            this.lblLastName.SizeF = new System.Drawing.SizeF(100F, 23F);
            this.lblLastName.Text = "Last name";
            // 
            // xrLabel2
            // 
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(126.0418F, 52.77081F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.ResourceKey = "ListAllUser_UserName";
            this.xrLabel2.SizeF = new System.Drawing.SizeF(100F, 23F);
            this.xrLabel2.Text = "UserDisplayName";
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(Elronex.AlphaControl.Reports.Models.UserReportModel);
            // 
            // ListAllUsersReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.ReportFooter});
            this.DataSource = this.bindingSource1;
            this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            this.ShowFallbackProfileImage});
            this.Version = "13.1";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        private Controls.XRLanguageLabel lblDataFirstName;
        private Controls.XRLanguageLabel lblDataLastName;
        private Controls.XRLanguageCheckbox xrCheckBox1;
        private DevExpress.XtraReports.UI.XRPictureBox xrpicProfileImage;
        private DevExpress.XtraReports.UI.XRPictureBox xrpicProfileFallBack;
        private Controls.XRLanguageCheckbox xrCheckBox2;
        private Controls.XRLanguageLabel lblDataUserName;
        private Controls.XRLanguageLabel lblFirstname;
        private Controls.XRLanguageLabel lblLastName;
        private Controls.XRLanguageLabel xrLabel2;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraReports.UI.FormattingRule ShowFallbackProfileImage;
    }
}
