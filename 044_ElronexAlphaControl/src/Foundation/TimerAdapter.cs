/*
 * Puts a System.Timers.Timer behind the ITimer interface, with each explicit member forwarding to
 * the inherited timer, so code written against ITimer can be given a real timer. Interval is in
 * milliseconds. Elapsed is raised on a thread-pool thread unless SynchronizingObject is set.
 */
using System.Timers;

namespace Elronex.AlphaControl.Foundation
{
    public class TimerAdapter : Timer, ITimer
    {
        public TimerAdapter(double interval) : base(interval)
        {
        }

        #region Implementation of ITimer

        bool ITimer.AutoReset
        {
            get { return AutoReset; }
            set { AutoReset = value; }
        }

        bool ITimer.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        double ITimer.Interval
        {
            get { return Interval; }
            set { Interval = value; }
        }

        event ElapsedEventHandler ITimer.Elapsed
        {
            add { Elapsed += value; }
            remove { Elapsed -= value; }
        }

        void ITimer.Close()
        {
            Close();
        }

        void ITimer.Start()
        {
            Start();
        }

        void ITimer.Stop()
        {
            Stop();
        }

        #endregion
    }
}
