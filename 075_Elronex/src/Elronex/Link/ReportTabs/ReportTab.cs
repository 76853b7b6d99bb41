using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Elronex.Trace;
using Nevron.UI.WinForm.Controls;
using Elronex.Link.Construction;
using Elronex.Internationalization;

namespace Elronex.Link.ReportTabs
{
    // Provides a base class for all tabbed pages containing report data.
    // NOTE: Derived classes are not expected to throw exceptions that can be caught by the parent MDIChildForm.
    // The handling of exceptions during the construction of reports must be performed within this base class alone.
    internal abstract class ReportTab : NTabPage
    {
        protected ReportViewer Viewer;

        #region Methods

        protected void HandleReportNullReference(NullReferenceException nrex)
        {
            Logger.WriteLine(nrex.Message);
            var message = ResourceStrings.GetString("resError");
            NMessageBoxFactory.GetOkBox(this, message).Show();
        }


        #endregion

        #region Dispose-pattern fields, properties, and methods

        private bool disposed;

        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (Viewer != null)
                    {
                        Viewer.LocalReport.ReleaseSandboxAppDomain();
                        Viewer.LocalReport.Dispose();
                        Viewer.Dispose();
                    }

                    foreach (Control c in this.Controls)
                    {
                        c.Dispose();
                    }
                    this.Controls.Clear();
                }

                base.Dispose(disposing);
            }

            this.disposed = true;
        }

        #region IDisposable Members

        public void Dispose()
        {
            base.Dispose();
            Dispose(true);
        }


        #endregion IDisposable Members


        #endregion
    }
}
