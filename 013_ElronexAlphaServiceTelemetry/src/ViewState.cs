/*
 * Keeps a monitoring view: a view type plus four lists of monitored item ids, for alpha bases,
 * sectors, ICMs and teams. All four lists are built on this object's Lock. ToProtoBuf writes the
 * view type and each list's Guids into a TelemetryStateNodeViewState. FromProtoBuf reads them back
 * from the view_state of a whole TelemetryStateNode and replaces the lists' contents.
 */
using System;
using System.Linq.Expressions;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Telemetry
{

    public class ViewState : SynchonizedNotifyPropertyChangedBase, IViewState
    {
        // ---------------------
        // Fields
        // ---------------------

        private ViewStateType _viewType;

        // ---------------------
        // Properties
        // ---------------------

        public ViewStateType ViewType
        {
            get { using (ReadLock.Acquire()) { return _viewType; } }
            set { SetPropertyIfChanged(() => ViewType, ref _viewType, value); }
        }

        /// <summary>
        /// The setters are private and the collections are created once in the constructor; only
        /// their contents change, so references held by observers stay valid.
        /// </summary>
        public ThreadSafeObservableCollection<IMonitoredItem> MonitoredAlphaBases { get; private set; }

        public ThreadSafeObservableCollection<IMonitoredItem> MonitoredSectors { get; private set; }

        public ThreadSafeObservableCollection<IMonitoredItem> MonitoredIcms { get; private set; }

        public ThreadSafeObservableCollection<IMonitoredItem> MonitoredTeams { get; private set; }

        // ---------------------
        // Class constructor
        // ---------------------

        public ViewState()
        {
            this.MonitoredAlphaBases = ThreadSafeObservableCollection<IMonitoredItem>.WithoutDispatcher(Lock);
            this.MonitoredSectors = ThreadSafeObservableCollection<IMonitoredItem>.WithoutDispatcher(Lock);
            this.MonitoredIcms = ThreadSafeObservableCollection<IMonitoredItem>.WithoutDispatcher(Lock);
            this.MonitoredTeams = ThreadSafeObservableCollection<IMonitoredItem>.WithoutDispatcher(Lock);
            // Global is the default view type until FromProtoBuf or a caller sets another.
            this.ViewType = ViewStateType.Global;
        }

        // ---------------------
        // ProtoBuf serialization
        // ---------------------

        #region ProtoBuf serialization

        /// <summary>
        /// Convert node payload to ProtoBuf.
        /// </summary>
        public TelemetryStateNode.TelemetryStateNodeViewState ToProtoBuf()
        {
            var protobuf = new TelemetryStateNode.TelemetryStateNodeViewState();

            // The cast converts by numeric value, not by name, so ViewStateType and the protobuf
            // enum must keep matching numbers.
            protobuf.view_type = (TelemetryStateNode.TelemetryStateNodeViewState.TelemetryMonitoringViewType)ViewType;

            // Each item contributes only its Id, as a 16-byte array, in the collection's
            // enumeration order; the other three lists follow the same pattern.
            this.MonitoredAlphaBases.ToSyncEnumerable().ForEach((alphaBase) => protobuf.alpha_bases.Add(
                new TelemetryStateNode.TelemetryStateNodeViewState.TelemetryStateNodeViewStateAlphaBases()
                {
                    guid = alphaBase.Id.ToByteArray()
                }));

            this.MonitoredSectors.ToSyncEnumerable().ForEach((sector) => protobuf.sector.Add(
                new TelemetryStateNode.TelemetryStateNodeViewState.TelemetryStateNodeViewStateSector()
                {
                    guid = sector.Id.ToByteArray()
                }));

            this.MonitoredIcms.ToSyncEnumerable().ForEach((icm) => protobuf.icms.Add(
                new TelemetryStateNode.TelemetryStateNodeViewState.TelemetryStateNodeViewStateIcm()
                {
                    guid = icm.Id.ToByteArray()
                }));

            this.MonitoredTeams.ToSyncEnumerable().ForEach((team) => protobuf.teams.Add(
                new TelemetryStateNode.TelemetryStateNodeViewState.TelemetryStateNodeViewStateTeam()
                {
                    guid = team.Id.ToByteArray()
                }));

            return protobuf;
        }

        /// <summary>
        /// Convert ProtoBuf to node payload.
        /// </summary>
        /// <param name="protoBuf">The ProtoBuf-Object received by service</param>
        public void FromProtoBuf(TelemetryStateNode protoBuf)
        {
            // The lists are cleared before the null check, so a node without view_state leaves all
            // four empty while ViewType keeps its previous value.
            this.MonitoredAlphaBases.Clear();
            this.MonitoredSectors.Clear();
            this.MonitoredIcms.Clear();
            this.MonitoredTeams.Clear();

            if (protoBuf.view_state == null) { return; }

            // Inverse of the numeric cast in ToProtoBuf.
            this.ViewType = (ViewStateType)protoBuf.view_state.view_type;

            // Each guid must be exactly 16 bytes or new Guid throws; a throw here leaves the
            // earlier lists filled and the later ones empty, since all four were already cleared.
            if (protoBuf.view_state.alpha_bases.Count > 0)
            {
                protoBuf.view_state.alpha_bases.ForEach((alphaBase) =>
                    this.MonitoredAlphaBases.Add(new MonitoredItem(new Guid(alphaBase.guid))));
            }

            if (protoBuf.view_state.sector.Count > 0)
            {
                protoBuf.view_state.sector.ForEach((sector) =>
                    this.MonitoredSectors.Add(new MonitoredItem(new Guid(sector.guid))));
            }

            if (protoBuf.view_state.icms.Count > 0)
            {
                protoBuf.view_state.icms.ForEach((icm) =>
                    this.MonitoredIcms.Add(new MonitoredItem(new Guid(icm.guid))));
            }

            if (protoBuf.view_state.teams.Count > 0)
            {
                protoBuf.view_state.teams.ForEach((team) =>
                    this.MonitoredTeams.Add(new MonitoredItem(new Guid(team.guid))));
            }
        }

        #endregion
    }
}
