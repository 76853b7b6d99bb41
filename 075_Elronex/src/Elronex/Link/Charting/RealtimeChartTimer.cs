/*
 * Polls live sensor readings on a thread-pool timer and appends them to the realtime chart. Start
 * stores the items, resets the point counter and sets the timer period. Each tick opens the IR
 * adapter, reads each item's sensor and updates that item's series and ordinal labels on the UI
 * thread through Invoke. Ticks are not run concurrently: a tick that cannot take the lock is
 * skipped. Repeated failures stop the timer and raise OnError.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using MELVATIA.StellarSeries;
using Elronex.IrDA;
using Elronex.Stellar.Data;
using Elronex.Trace;
using Nevron.Chart;
using Nevron.Chart.WinForm;

namespace Elronex.Link.Charting
{
	class RealtimeChartTimer : IDisposable
	{
		private readonly NChartControl chartControl;
		private IEnumerable<RealtimeChartItem> series;
		private readonly Timer timer;
		/// <summary>
		/// Largest number of points kept per series before the oldest point is dropped.
		/// </summary>
		private readonly int maxPoints;
		private int currentPointCount = 0;
		/// <summary>
		/// Counts consecutive failed ticks and is reset after any tick that completes.
		/// </summary>
		private int failLimit = 0;
		/// <summary>
		/// Created on the first collection and reused on later ticks, even though each tick opens a
		/// new port.
		/// </summary>
		private IDeviceApi api;
        private bool disposed = false;
        private bool valIsAlive;
		
		// for locking purposes
		private readonly object syncLock = new object();
		
		public RealtimeChartTimer( NChartControl realtimeChartControl, int maxPointsOnScreen )
		{
			this.chartControl = realtimeChartControl;
			this.maxPoints = maxPointsOnScreen;
										  
			// Created without a due time, so the callback does not run until Start calls Change.
			this.timer = new Timer(o => Timer_Tick(this, null));
		}
		
		public bool IsAlive 
		{
			get { return valIsAlive; } 
			private set { valIsAlive = value; } 
		}
		
		/// <summary>
		/// Start and Stop are synchronized on the instance, and Start does nothing while IsAlive is
		/// set.
		/// </summary>
		[MethodImpl( MethodImplOptions.Synchronized )]
		public void Start( int millisecondsInterval, IEnumerable<RealtimeChartItem> items )
		{
			if ( IsAlive ) return;
			
			series = items;
			currentPointCount = 0;
			this.timer.Change( millisecondsInterval, millisecondsInterval );
            IsAlive = true;
		}
		
		[MethodImpl( MethodImplOptions.Synchronized )]
		public void Stop()
		{
			// Change(-1, -1) disables further callbacks. The sleep then delays clearing IsAlive by
			// two seconds.
			this.timer.Change( -1, -1 );
			Thread.Sleep( 2000 );
            IsAlive = false;
		}


        // tick event attempts to get a mutual exlusion lock on the thread.
        // if successful, will look at the series passed in the list and do a modified 
        // poll request for data from each configured sensor
        private void Timer_Tick(object sender, EventArgs e)
		{
			// If a previous tick still holds the lock, this tick returns at once instead of
			// waiting.
			if (!Monitor.TryEnter(syncLock))
			    return;

		    try
		    {
		        // After three consecutive failures, the next tick stops the timer, raises OnError
		        // and resets the count before it tries to collect.
		        if (failLimit > 2)
		        {
		            Stop();
		            OnOnError();
		            failLimit = 0;
		        }

		        RunDataCollection();
		        failLimit = 0;
		    }
		    catch (Exception ex)
		    {
                failLimit++;
		        Logger.WriteLine( "exception ocurred in rtplot routine " + ex.TargetSite );
		    }
		    finally
		    {
				Monitor.Exit(syncLock);
		    }
		}
		
		internal event EventHandler<EventArgs> OnError;

		protected virtual void OnOnError()
		{
			var handler = OnError;
			if ( handler != null )
			{
				handler( this, EventArgs.Empty );
			}
		}
		
		private void RunDataCollection()
		{
			// The counter is also the X label text. With maxPoints 3, the fourth reading drops the
			// first value and the label "1", leaving labels 2, 3 and 4.
			this.currentPointCount ++;

			// The port is opened at 9600 baud for each tick and disposed when the using block
			// ends.
			using(var port = IrAdapter.New())
			{
				port.ChangeBaud(9600);
				port.Open();
				
				if (api == null)
				{
					api = StellarDeviceBase.GetApi(port);
				}
				
				foreach (var item in series)
				{
					// Reads the current reading for the item's site. Any exception here ends the
					// tick and counts as a failure in Timer_Tick.
					var value = api.CallEx(StellarInteraction.CallType.GetCurrentReading, new SensorSite((byte)item.Site), GasValue.Deserialize, port);
					var valAsFloat = value.Item2.Value;
					// The chart belongs to the UI thread, so its series are updated there.
					this.chartControl.Invoke(new Action(() =>
					{
				    item.DataSeries.Values.Add( valAsFloat );

					// configure the x axis to create a running time series
					var ruleConfigurator = item.Chart.Axis( StandardAxis.PrimaryX).ScaleConfigurator as NOrdinalScaleConfigurator;
					if (ruleConfigurator != null)
					{
						ruleConfigurator.Labels.Add(this.currentPointCount.ToString());

						// Values and labels are removed together so that each label stays matched
						// with its value.
						if (item.DataSeries.Values.Count > this.maxPoints)
						{
							item.DataSeries.Values.RemoveAt(0);
							ruleConfigurator.Labels.RemoveAt(0);
						}
					}
					}));
				}
			}
			
			// Invoke blocks this thread until the UI thread has refreshed the chart.
			this.chartControl.Invoke(new Action(() => this.chartControl.Refresh()));
		}

        // Boilerplate IDisposable impl...
        private void Dispose( Boolean disposing )
        {
            if ( !disposed )
            {
                if ( disposing )
                {
					this.timer.Change( -1, -1 );
					chartControl.Dispose();
					this.timer.Dispose();
                }
            }
			
            disposed = true;
        }
		
        public void Dispose()
        {
            Dispose( true );
        }
    }
}
