/*
 * Defines the view type and the contract for what a node monitors: separate lists of ICMs,
 * sectors, AlphaBases and teams, each held as monitored items.
 */
using Elronex.Library;
using System.ComponentModel;
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry
{
    public enum ViewStateType
    {
        Local,
        Custom,
        Global,
        /// <summary>
        /// Aliases share numeric values: Default and Gui equal Local, and NoFiltering equals
        /// Global, so they compare equal and ToString may print either name.
        /// </summary>
        Default = Local,
        Gui = Local,
        NoFiltering = Global
    }

    public interface IViewState : INotifyPropertyChanged
    {
        ViewStateType ViewType { get; set; }

        /// <summary>
        /// ICMs
        /// </summary>
        ThreadSafeObservableCollection<IMonitoredItem> MonitoredIcms { get; }

        /// <summary>
        /// Sectors
        /// </summary>
        ThreadSafeObservableCollection<IMonitoredItem> MonitoredSectors { get; }

        /// <summary>
        /// AlphaBases
        /// </summary>
        ThreadSafeObservableCollection<IMonitoredItem> MonitoredAlphaBases { get; }

        /// <summary>
        /// Teams
        /// </summary>
        ThreadSafeObservableCollection<IMonitoredItem> MonitoredTeams { get; }

        #region ProtoBuf
        TelemetryStateNode.TelemetryStateNodeViewState ToProtoBuf();
        /// <summary>
        /// Asymmetric: it reads from the whole node message, while ToProtoBuf returns only the
        /// nested view state.
        /// </summary>
        void FromProtoBuf(TelemetryStateNode protoBuf);
        #endregion
    }
}
