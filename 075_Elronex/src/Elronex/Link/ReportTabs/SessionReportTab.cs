/*
 * Builds the session report page for one session and fills its ReportViewer through
 * ReportProvider. When the dataset's model name is ALTAIR it uses event data and months left;
 * otherwise it uses the session list and report matrix data. The viewer is added to the page only
 * if loading succeeds.
 */
using System;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Nevron.UI.WinForm.Controls;
using Elronex.Stellar.Data;
using Elronex.Link.Sessions;
using Elronex.Link.Workspace;
using Elronex.Link.Reports;
using Elronex.Detector;
using Elronex.Internationalization;

namespace Elronex.Link.ReportTabs
{
	internal sealed class SessionReportTab : ReportTab
	{
		#region Public Constructors

		public SessionReportTab( NForm parentForm, ElronexSession2 session )
		{
			Text = ResourceStrings.GetString("resSession");

			Viewer = new ReportViewer
									{
										Dock = DockStyle.Fill
									};

			try
			{
				// A null model or name throws NullReferenceException here, which lands in the
				// catch below.
				if (session.DataSet.GetModel().Name.Equals("ALTAIR"))
				{
					
					ReportProvider.LoadAltairSessionReport(session.DisplayName, Viewer, session.DataSet.GetAllEventData(),
																								session.DataSet.GetMonthsLeft(), parentForm.Font);	
				}
				else
				{
					ReportProvider.LoadSessionReport(session.DisplayName, Viewer, session.DataSet.GetSessions(),
											   session.DataSet.GetReportMatrixData(), parentForm.Font);

				}
				Viewer.Messages = new CustomReportMessages();
				base.Controls.Add(Viewer);
			}
			catch (NullReferenceException nex)
			{
				// The viewer is not added in this case, so the tab stays empty.
				HandleReportNullReference(nex);
			}
		}

		#endregion Public Constructors
	}
}
