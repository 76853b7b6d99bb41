/*
 * Extends the blockable device service contract for AlphaTagWriterDeviceModel with a settable
 * device error callback.
 */
namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    using System;

    using Elronex.AlphaControl.Domain.Models;

    public interface IAlphaTagWriterDeviceService :
        IBlockableDeviceService<AlphaTagWriterDeviceModel>
    {
        EventHandler<TagWriterDeviceErrorArgs> DeviceError { get; set; }
    }
}
