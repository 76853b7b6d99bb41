/*
 * Builds a report tab that shows periodic record data as a table in a ReportViewer filling the
 * page. The constructor loads the report from the session's display name and report matrix data,
 * using the parent form's font.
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
    // Represents a TabbedPage containing to a ReportViewer for displaying periodic record data in a tabular format.
    internal sealed class PeriodicTabularReportTab : ReportTab
    {
        public PeriodicTabularReportTab(NForm parentForm, ElronexSession2 session)
            : base()
        {
            Text = ResourceStrings.GetString("resPeriodic");
            Viewer = new ReportViewer {Dock = DockStyle.Fill};

            // On a NullReferenceException the error is logged and shown by the base class, and the
            // viewer is never added, leaving the tab empty.
            try
            {
                ReportProvider.LoadPeriodicReport(session.DisplayName, Viewer, session.DataSet.GetReportMatrixData(),
                                                  parentForm.Font);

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
