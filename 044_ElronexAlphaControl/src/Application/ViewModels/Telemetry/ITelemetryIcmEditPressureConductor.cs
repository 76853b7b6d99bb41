/*
 * Disposable navigation child for editing one ICM's pressure. It is given the ICM by SetData and
 * exposes it as CurrentIcm.
 */
using System;
using Elronex.AlphaService.Telemetry.Devices;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface ITelemetryIcmEditPressureConductor : INavigationChild, IViewModelBase, IDisposable
    {
        IIcm CurrentIcm { get; }
        
        void SetData(IIcm icm);
    }
}
