/*
 * Lays out the user-listing report from the designer, then binds the given list of user models as
 * its rows.
 */
#region

using System.Collections.Generic;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Elronex.AlphaControl.Reports.Models;

#endregion

namespace Elronex.AlphaControl.Reports {
    public partial class ListAllUsersReport : ElronexBaseReport {
        public ListAllUsersReport(IList<UserReportModel> dataSource) {
            InitializeComponent();
            // Must follow InitializeComponent, which binds a type-only BindingSource; this
            // replaces it with the actual rows.
            DataSource = dataSource;
        }
    }
}
