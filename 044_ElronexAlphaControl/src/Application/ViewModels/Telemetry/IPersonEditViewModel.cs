/*
 * Disposable navigation child that edits an ICM. SetData loads it, and GetData returns one with or
 * without a given ICM.
 */
using System;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface IPersonEditViewModel : INavigationChild, IViewModelBase, IDisposable
    {
        void SetData(IIcm icm);

        IIcm GetData();
        IIcm GetData(IIcm icm);
    }
}
