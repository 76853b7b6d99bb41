/*
 * Carries the SLS tag writer device service that a view model works with.
 */
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter
{
    public interface ISlsTagWriterDeviceViewModel
    {
        ISlsTagWriterDeviceService TagWriterDevice { get; set; }
    }
}
