/*
 * Monitoring item contract: a Guid identity, a name and a sort key string. It also carries the
 * style for member states and an observable collection of those states, plus Invalidate.
 */
using System;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public interface ITelemetryMonitoringItemViewModel : IDisposable
    {
        Guid Id { get; }

        string Name { get; }

        string OrderByField { get; }

        MemberInfoStateStyle MemberInfoStateStyle { get; }
        
        IObservableCollection<MemberInfoState> MemberInfoStates { get; }

        void Invalidate();
    }
}
