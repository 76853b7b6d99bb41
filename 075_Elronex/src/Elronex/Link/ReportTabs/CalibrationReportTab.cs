/*
 * Builds a report tab that shows calibration data in a ReportViewer filling the page. The
 * constructor loads the report from the session's display name, report header and calibration
 * data, using the parent form's font.
 */
using Elronex.Link.Sessions;
using Nevron.UI.WinForm.Controls;
using Microsoft.Reporting.WinForms;
using Elronex.Link.Reports;
using Elronex.Internationalization;
using System;
using System.Text;
using System.Windows.Forms;

namespace Elronex.Link.ReportTabs
{
    // Represents a TabbedPage containing a ReportViewer for displaying calibration data.
    internal sealed class CalibrationReportTab : ReportTab
    {
        public CalibrationReportTab(NForm parentForm, ElronexSession2 session)
            : base()
        {
            Text = ResourceStrings.GetString("resCalibration");
            Viewer = new ReportViewer {Dock = DockStyle.Fill};

            // A NullReferenceException while loading is logged and shown by the base class, and
            // the viewer is then never added to the page, so the tab opens empty.
            try
            {
                ReportProvider.LoadCalReport(session.DisplayName, Viewer, session.DataSet.GetReportHeader(),
                                             session.DataSet.GetCalibrationData(), parentForm.Font);

                // The custom messages are set before the viewer is added to the page.
                Viewer.Messages = new CustomReportMessages();
                Controls.Add(Viewer);
            }
            catch (NullReferenceException nrex)
            {
                HandleReportNullReference(nrex);
            }
        }
    }
}
