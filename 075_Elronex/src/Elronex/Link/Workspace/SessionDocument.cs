/*
 * Document page for one open session, keyed and titled by its DisplayName, holding a tab control
 * of report tabs. The constructor adds the general tab, the periodic tabular and chart tabs, the
 * session tab and the calibration tab, in that order. Periodic and session tabs appear only if the
 * session has that data. The public Add…WithCheck methods first remove an existing tab of the same
 * type, then rebuild it. HasTab, GetTab and ActivateTab find tabs by exact runtime type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Elronex.Stellar.Data;
using Elronex.Link.ReportTabs;
using Elronex.Link.Sessions;
using Elronex.Detector;
using Elronex.Trace;
using Elronex.Stellar;
using Elronex.Stellar.Datalog;


namespace Elronex.Link.Workspace
{
	internal sealed class SessionDocument : NUIDocument, IDisposable
	{
		#region Private Fields

		/// <summary>
		/// Owns every report tab page; Dispose disposes the ReportTab pages in it before disposing
		/// the control itself.
		/// </summary>
		private readonly NTabControl sessionTabs;

		/// <summary>
		/// Set after the first Dispose so later calls do nothing.
		/// </summary>
		private bool disposed;

		#endregion Private Fields

		#region Public Constructors

		public SessionDocument( NForm parentForm, ElronexSession2 session )
		{
			Key = session.DisplayName;
			Text = session.DisplayName;

			sessionTabs = new NTabControl()
			              {
			              	Dock = DockStyle.Fill,
			              	TabStop = true,
			              	AllowTabReorder = true,
			              	HasClose = false,
			              	HasArrows = true,
			              };

			Client = sessionTabs;

			// Tab order follows these calls; GeneralReportTab and CalibrationReportTab are added
			// unconditionally here.
			AddGeneralReportTab(parentForm, session);
			AddPeriodicTabsWithCheck(parentForm, session);
			AddSessionTabWithCheck(parentForm, session);
			AddCalibrationReportTab(parentForm, session);
		}

		#endregion Public Constructors

		#region Private Methods

		/// <summary>
		/// Common Clean-up functionality.
		/// disposing is usually true.  This can be used to distinguish between called in a using the using is clean-up, or called via Finalizer
		/// </summary>
		/// <param name="disposing"></param>
		private void Dispose(bool disposing)
		{
			// Dispose(bool) is only called with true here, so the disposing branch always runs on
			// the first call.
			if (!disposed)
			{
				if (disposing)
				{
					NTabPageCollection collection = sessionTabs.TabPages;
					foreach (object item in collection)
					{
						// Pages that are not ReportTab are not disposed individually, only cleared
						// from the collection.
						if (item is ReportTab)
						{
							ReportTab itemAsTab = (item as ReportTab);
							itemAsTab.Dispose();
						}
					}

					sessionTabs.TabPages.Clear();
					sessionTabs.Dispose();
					base.Dispose();
				}
			}
			disposed = true;
		}

		/// <summary>
		/// Sole public method for cleaning up subsources.
		/// </summary>
		public override void Dispose()
		{
			Dispose(true);
		}

		public void AddSessionTabWithCheck(NForm parentForm, ElronexSession2 session)
		{
			if (session.HasSessionData())
			{
				// Removes at most one existing SessionReportTab before adding a fresh one; without
				// session data the old tab is left as it is.
				RemoveTabFromSession(typeof(SessionReportTab));
				AddSessionReportTab(parentForm, session);
			}
		}

		private void AddSessionReportTab(NForm form, ElronexSession2 session)
		{
			SessionReportTab sessionTab = new SessionReportTab(form, session);
			sessionTabs.TabPages.Add(sessionTab);
		}

		public void AddPeriodicTabsWithCheck(NForm parentForm, ElronexSession2 session)
		{
			// check for periodic data availability...
			if( session.HasPeriodicData() )
			{
				// One tabular tab is expected, but the chart factory can add several, so chart
				// tabs are removed in a loop until none remain.
				RemoveTabFromSession(typeof(PeriodicTabularReportTab));
				while (RemoveTabFromSession(typeof(PeriodicChartReportTab))) { }
				AddPeriodicTabularReportTab(parentForm, session);
				AddPeriodicChartTab(parentForm, session);
			}
			else
			{
				string msg = @"periodic data is not present in the collection";
				Logger.WriteLine(msg);
			}
		}

		public void AddGeneralTabWithCheck(NForm parentForm, ElronexSession2 session)
		{
			// Unlike the periodic and session versions, the general and calibration tabs are
			// rebuilt without any data check.
			if (HasGeneralReport())
				RemoveTabFromSession(typeof(GeneralReportTab));
			AddGeneralReportTab(parentForm, session);
		}

		public void AddCalibrationTabWithCheck(NForm parentForm, ElronexSession2 session)
		{
			if( HasCalibrationReport() )
				RemoveTabFromSession(typeof(CalibrationReportTab));

			AddCalibrationReportTab(parentForm, session);
		}

		private void AddPeriodicChartTab(NForm form, ElronexSession2 session)
		{
			// The form is not used; PeriodicChartReportTab.New builds the chart tabs from the
			// session alone, and each one is appended in turn.
			var tabs = PeriodicChartReportTab.New( session );
			foreach (var tab in tabs)
			{
				sessionTabs.TabPages.Add(tab);	
			}
		}

		private void AddPeriodicTabularReportTab(NForm form, ElronexSession2 session)
		{
			PeriodicTabularReportTab periodicReportTab = new PeriodicTabularReportTab(form, session);
			sessionTabs.TabPages.Add(periodicReportTab);
		}

		private void AddGeneralReportTab(NForm parentForm, ElronexSession2 session)
		{
			GeneralReportTab generalReportTab = new GeneralReportTab(parentForm, session);
			sessionTabs.TabPages.Add(generalReportTab);
		}

		private void AddCalibrationReportTab(NForm form, ElronexSession2 session)
		{
			CalibrationReportTab calibrationReportTab = new CalibrationReportTab(form, session);
			sessionTabs.TabPages.Add(calibrationReportTab);
		}

		/// <summary>
		/// Removes and disposes only the first tab of the exact type, returning true; returns false
		/// if none is found, so callers can loop.
		/// </summary>
		public bool RemoveTabFromSession(Type type)
		{
			bool result = false;
			
			if (HasTab(type))
			{
				ReportTab tab = GetTab(type);
				sessionTabs.TabPages.Remove(tab);
				tab.Dispose();
				result = true;
			}

			return result;
		}

		public bool HasSessionLog()
		{
			return HasTab(typeof(SessionReportTab));
		}

		public bool HasPeriodicLog()
		{
			return HasTab(typeof(PeriodicTabularReportTab));
		}

		public bool HasGeneralReport()
		{
			return HasTab(typeof(GeneralReportTab));
		}

		public bool HasCalibrationReport()
		{
			return HasTab(typeof(CalibrationReportTab));
		}

		private bool HasTab( Type type )
		{
			foreach (object tab in sessionTabs.TabPages)
			{
				// GetType equality ignores derived types, so a subclass of the requested tab type
				// is not matched.
				if (tab.GetType() == type)
				{
					return true;
				}
			}

			return false;
		}

		private ReportTab GetTab( Type type )
		{
			foreach (object tab in sessionTabs.TabPages)
			{
				if (tab.GetType() == type)
				{
					// A page of the matching type that is not a ReportTab yields null here.
					return (tab as ReportTab);
				}
			}

			// Reached only when no page has the type, so callers should check HasTab first.
			string msg = string.Format( @"Session does not have the data requested {0}.", type );
			throw new DataUnavailableException( msg );
		}

		private void ActivateTab<T>()
			where T : ReportTab
		{
			// With several chart tabs the first one is selected; a missing tab type throws
			// DataUnavailableException from GetTab.
			ReportTab tab = GetTab(typeof(T));
			sessionTabs.SelectedTab = tab;
		}

		internal void ActivatePeriodicTab()
		{
			ActivateTab<PeriodicTabularReportTab>();
		}

		public void ActivateChartTab()
		{
			ActivateTab<PeriodicChartReportTab>();
		}

		internal void ActivateGeneralTab()
		{
			ActivateTab<GeneralReportTab>();
		}

		public void ActivateSessionTab()
		{
			ActivateTab<SessionReportTab>();
		}

		internal void ActivateCalibrationTab()
		{
			ActivateTab<CalibrationReportTab>();
		}

		#endregion Private Methods
	}
}
