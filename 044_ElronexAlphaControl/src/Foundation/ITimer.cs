/*
 * Mirrors the members of System.Timers.Timer behind a disposable interface: AutoReset, Enabled,
 * Interval, the Elapsed event, BeginInit and EndInit, Start, Stop and Close.
 */
namespace Elronex.AlphaControl.Foundation
{
    using System;
    using System.Timers;

    using ElapsedEventHandler = System.Timers.ElapsedEventHandler;

    /// <summary>
    /// Timer interface
    /// </summary>
    public interface ITimer : IDisposable
    {
        bool AutoReset { get; set; }

        bool Enabled { get; set; }

        double Interval { get; set; }

        event ElapsedEventHandler Elapsed;

        void BeginInit();

        void Close();

        void EndInit();

        void Start();

        void Stop();
    }
}
