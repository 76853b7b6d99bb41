/*
 * Exposes a CloudService to bindings through Caliburn.Micro change notification, and adds an
 * Invalidate method.
 */
using Elronex.AlphaControl.Infrastructure.AlphaService.Cloud;

namespace Elronex.AlphaControl.Application.ViewModels.Cloud
{
    public interface ICloudServiceViewModel : Caliburn.Micro.INotifyPropertyChangedEx
    {
        CloudService CloudService { get; }

        void Invalidate();
    }
}
