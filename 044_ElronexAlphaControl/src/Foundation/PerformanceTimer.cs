/*
 * Accumulates named wall-clock timings and reports them on one line. Start creates an item on
 * first use and stamps its start time, and Stop adds the milliseconds since that stamp, so
 * repeated Start/Stop pairs on one name sum. ToString lists the items as "key: ms", joined by " /
 * ".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elronex.Extensions;

namespace Elronex.AlphaControl.Foundation {
    public class PerformanceTimer {
        private string _name;
        public PerformanceTimer() : this(null){
			
		}

		readonly IDictionary<string, PerformanceItem> _items = new Dictionary<string, PerformanceItem>();

		public PerformanceTimer(string name) 
		{
			_name = name;
		}

		public override string ToString()
		{
			var sB = new StringBuilder();
			if (!string.IsNullOrWhiteSpace(_name))
			{
				sB.Append(_name);
				sB.Append(":  ");
			}
			if (_items.Any())
			{
				var index = 0;
				_items.ForEach(item =>
				               	{
				               		if (index > 0)
				               		{
				               			sB.Append(" / ");
				               		}
				               		sB.AppendFormat("{0}: {1}", item.Key, item.Value.MSecElapsed);
				               		index++;
				               	});
			}
			else
			{
				// With no items, the output falls back to the object's default type name.
				sB.AppendLine(base.ToString());
			}
			// Trim drops the newline left by AppendLine.
			return sB.ToString().Trim();
		}

		public void Start(string nameOfPerformanceItem)
		{
			if (!_items.TryGetValue(nameOfPerformanceItem, out var performanceItem))
			{
				performanceItem = new PerformanceItem();
				_items.Add(nameOfPerformanceItem, performanceItem);
			}
			performanceItem.Start();
		}

		public void Stop(string nameOfPerformanceItem)
		{
			// The time is read before the lookup, so the lookup is not counted in the elapsed
			// time.
			var now = DateTime.Now;
			// Stopping a name that was never started does nothing.
			if (_items.TryGetValue(nameOfPerformanceItem, out var performanceItem))
			{
				performanceItem.Stop(now);
			}
		}

		class PerformanceItem
		{
			DateTime _startedAt;
			public double MSecElapsed { get; set; }

			public void Start()
			{
				_startedAt = DateTime.Now;
			}

			public void Stop(DateTime now)
			{
				MSecElapsed += ((now - _startedAt).TotalMilliseconds);
			}

			public void Reset() 
			{
				MSecElapsed = 0;
			}
		}
	}
}
