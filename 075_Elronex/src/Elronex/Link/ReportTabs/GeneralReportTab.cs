/*
 * Builds a report tab whose caption is the localized general-report string and whose body is a
 * report viewer filling the tab. The constructor passes the session's display name, the report
 * header, sensor and alarm data from the session's data set, and the parent form's font to
 * ReportProvider.LoadGeneralReport. It then swaps in custom viewer messages.
 */
#region Imports

using System;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Nevron.UI.WinForm.Controls;
using Elronex.Internationalization;
using Elronex.Link.Reports;
using Elronex.Link.Reports.Parameters;
using Elronex.Link.Sessions;
using Elronex.Stellar.Data;

#endregion

namespace Elronex.Link.ReportTabs
{
    internal sealed class GeneralReportTab : ReportTab
    {
        public GeneralReportTab(NForm parentForm, ElronexSession2 session) 
        {
            Text = ResourceStrings.GetString("resGeneral");

            Viewer = new ReportViewer
                         {
                             Dock = DockStyle.Fill
                         };

            // The viewer is added to the tab only if loading and message setup both succeed. A
            // NullReferenceException from any step goes to the base class handler instead and
            // leaves the tab without the viewer. That includes a session whose DataSet is null.
            try
            {
                ReportProvider.LoadGeneralReport(
                    session.DisplayName,
                    Viewer, 
                    session.DataSet.GetReportHeader(), 
                    session.DataSet.GetReportSensorData(), 
                    session.DataSet.GetReportAlarmData(), 
                    parentForm.Font);

                Viewer.Messages = new CustomReportMessages();
                Controls.Add(Viewer);
            }
            catch (NullReferenceException e)
            {
                HandleReportNullReference(e);
            }
        }
    }
}
