/*
 * Builds a context menu with one checked item per chart series, each item carrying its
 * DataChartItem in Tag, and forwards every item click to one handler supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elronex.Link.Charting;
using Elronex.Link.Configuration;

namespace Elronex.Link.Controls
{
    class PeriodicChartContextMenu : ContextMenuStrip
    {
        public PeriodicChartContextMenu(IEnumerable<DataChartItem> series, EventHandler<EventArgs> menuClickHandler)
        {
            Items.Clear();
            foreach (DataChartItem chartItem in series)
            {
                ToolStripMenuItem m = new ToolStripMenuItem
                {
                      Text = chartItem.Label,
                      Tag = chartItem,
                      Checked = true
                };
                m.Click += RouteClick;
                clickHandler = menuClickHandler;
                Items.Add(m);
                Font=FontSetting.GetFontSetting();
            }

        }

        /// <summary>
        /// The clicked menu item is passed on as sender, so the handler can read the series from
        /// its Tag.
        /// </summary>
        private void RouteClick(object sender, EventArgs e)
        {
            clickHandler(sender,e);
        }

        private readonly EventHandler<EventArgs> clickHandler;
    }
}
