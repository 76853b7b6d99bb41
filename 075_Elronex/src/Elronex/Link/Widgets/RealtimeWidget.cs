/*
 * Docking panel that lists one check box per realtime chart item, plus a single button that
 * toggles between start and stop. The button's Tag holds "START" or "STOP" and decides what a
 * click does. From start, the button flips to stop and StartClicked is raised with the checked
 * items; from stop, it resets to start and StopClicked is raised. Closing the panel unchecks every
 * box and resets the button before the base close runs. The widget keeps the instrument info it
 * was built for, so callers can check whether it still matches.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nevron.UI.WinForm.Docking;
using Nevron.UI.WinForm.Controls;
using Elronex.Internationalization;
using Elronex.Link.Charting;
using Elronex.Stellar.Data;
using Elronex.Trace;

#endregion

namespace Elronex.Link.Widgets
{
    internal sealed class RealtimeWidget : NDockingPanel
    {
        #region Fields

        private readonly NButton startButton;
        private readonly InstrumentInfo instrumentInfo;
        #endregion

        #region Events

        public event EventHandler<RealtimeStartEventArgs> StartClicked;
        public event EventHandler StopClicked;

        #endregion

        #region Constructors

        public RealtimeWidget(IEnumerable<RealtimeChartItem> sensors, InstrumentInfo instrumentInfo)
        {
            this.instrumentInfo = instrumentInfo;
            Text = ResourceStrings.GetString("resRTChartTitle");
            AutoSize = true;
            // i counts the sensors, and each box is stacked one box height below the previous one.
            // After the loop the button goes at i*30 pixels, so three sensors put it at Top 90.
            int i = 0;
            foreach (RealtimeChartItem sensor in sensors)
            {
                NCheckBox cb = new NCheckBox();
                Controls.Add(cb);
                cb.Text = sensor.UnitLabel + " " + sensor.Label;
                // The Tag carries the chart item itself, so HandleStart can cast it back without a
                // lookup.
                cb.Tag = sensor;
                cb.Top = (i*cb.Height);
                cb.Left = 10;
                i++;
            }

            startButton = new NButton
                              {
                                  Top = (i*30),
                                  Height = 20,
                                  Width = 120,
                                  Left = 10
                              };
            SetButtonStateToStart();
            startButton.Click += OnStartClicked;
            Controls.Add(startButton);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Relies on the Equals of the instrument info passed to the constructor, so that value
        /// must not be null.
        /// </summary>
        public bool IsConfiguredFor(InstrumentInfo info)
        {
            return instrumentInfo.Equals(info);
        }

        public override void Close()
        {
            // Only check boxes are touched; the button is reset separately just after, so a
            // reopened panel starts with nothing selected.
            foreach (object o in Controls)
            {
                if (o is NCheckBox)
                {
                    NCheckBox cb = o as NCheckBox;
                    cb.Checked = false;
                }
            }
            SetButtonStateToStart();
            base.Close();
        }

        #endregion

        #region Implementation

        internal void SetButtonStateToStart()
        {
            // When called off the UI thread, the method re-runs itself on the panel's thread
            // through Invoke, which blocks until it completes.
            if (startButton.InvokeRequired)
            {
                Invoke(new MethodInvoker(SetButtonStateToStart));
            }
            else
            {
                startButton.Text = ResourceStrings.GetString("resStart");
                // OnStartClicked compares against the Tag, not the localized text, so these
                // markers must match the ones in SetButtonStateToStop.
                startButton.Tag = "START";
                startButton.Refresh();
            }
        }

        private void OnStartClicked(object sender, EventArgs e)
        {
            // Tag is always a string by the first click, because the constructor calls
            // SetButtonStateToStart.
            if (startButton.Tag.Equals("START"))
            {
                HandleStart(sender);
            }
            else
            {
                HandleStop();
            }
            Logger.WriteLine("Realtime Button Clicked");
        }

        private void HandleStop()
        {
            SetButtonStateToStart();
            if (StopClicked != null)
            {
                StopClicked(this, new EventArgs());
            } 
        }

        private void HandleStart(object sender)
        {
            // The button switches to Stop before selections are gathered. With no subscriber or no
            // boxes checked it still shows Stop and no StartClicked is raised, and the next click
            // raises StopClicked.
            SetButtonStateToStop();
            if (StartClicked != null)
            {
                List<RealtimeChartItem> selections = new List<RealtimeChartItem>();
                foreach (object obj in Controls)
                {
                    if (obj is NCheckBox)
                    {
                        NCheckBox cb = obj as NCheckBox;
                        if (cb.Checked) selections.Add((RealtimeChartItem)cb.Tag);
                    }
                }

                if (selections.Count > 0)
                {
                    // The click's sender, normally the button, is passed on rather than the widget
                    // itself.
                    StartClicked(sender, new RealtimeStartEventArgs(selections));
                }
            }
        }

        private void SetButtonStateToStop()
        {
            if (startButton.InvokeRequired)
            {
                Invoke(new MethodInvoker(SetButtonStateToStop));
            }
            else
            {
                // Unlike SetButtonStateToStart, no Refresh call follows the text change here.
                startButton.Text = ResourceStrings.GetString("resStop");
                startButton.Tag = "STOP";
            }
        }

        #endregion
    }
}
