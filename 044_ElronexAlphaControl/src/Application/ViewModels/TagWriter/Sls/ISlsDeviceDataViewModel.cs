/*
 * SLS sub view model that also exposes the device serial as a string.
 */
using System;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls
{
    public interface ISlsDeviceDataViewModel : ISlsSubViewModel, IDisposable
    {
        string Serial { get; }
    }
}
