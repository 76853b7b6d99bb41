/*
 * Document that shows a realtime chart and feeds it with a timer. The constructor builds a chart
 * for the initial selection. StartCollection replaces that chart with one built for the new items,
 * unhooks and disposes any earlier timer, and starts a fresh timer on the new chart. Timer errors
 * are forwarded through the document's own OnError event. StopCollection only stops the timer and
 * keeps it for the next start or for disposal.
 */
using System;
using System.Windows.Forms;
using Nevron.Chart.WinForm;
using Nevron.UI.WinForm.Controls;
using Elronex.Link.Charting;
using System.Collections.Generic;

namespace Elronex.Link.Workspace
{
    internal sealed class RealtimeChartDocument : NUIDocument, IDisposable
    {
        private RealtimeChartTimer dataTimer;
        private NChartControl chart;

        public RealtimeChartDocument(List<RealtimeChartItem> plotSelections)
        {
            chart = ChartFactory.GetRealTimeChart(plotSelections);
            Client = chart;
            Text = global::Elronex.Internationalization.ResourceStrings.GetString("resRTChartTitle");
            Key = "REALTIME";
        }

        internal void StopCollection()
        {
            if (dataTimer == null) return;
            dataTimer.Stop();
        }

        internal void StartCollection(List<RealtimeChartItem> items)
        {
            // Client still points at the old chart until it is reassigned below, after the new
            // timer is wired.
            chart.Dispose();
            chart = ChartFactory.GetRealTimeChart(items);

            if (dataTimer != null)
            {
                // The handler is unhooked before disposal so the old timer can no longer raise
                // errors into this document.
                dataTimer.OnError -= DataTimerOnError;
                dataTimer.Dispose();
            }

            dataTimer = new RealtimeChartTimer(chart, 50);
            dataTimer.OnError += DataTimerOnError;

            Client = chart;
            // The timer receives the same item list that was used to build the chart.
            dataTimer.Start(1000, items);
            
        }

        private void DataTimerOnError(object sender, EventArgs e)
        {
            // The timer, not this document, is passed on as sender.
            OnOnError(sender, e);
        }

        internal event EventHandler<EventArgs> OnError;

        private void OnOnError(object sender, EventArgs e)
        {
            EventHandler<EventArgs> handler = OnError;
            if (handler != null) handler(sender, e);
        }

        #region Disposable Members

        private bool disposed = false;

        /// <summary>
        /// base.Dispose runs on every call, while the timer and chart are disposed only the first
        /// time. The flag is set even when disposing is false.
        /// </summary>
        private void Dispose(bool disposing)
        {
            base.Dispose();
            if (!disposed)
            {
                if (disposing)
                {
                    if (dataTimer != null) dataTimer.Dispose();
                    chart.Dispose();
                }
            }
            disposed = true;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Overrides the base Dispose, so a call through a base-class reference reaches it too.
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
}
