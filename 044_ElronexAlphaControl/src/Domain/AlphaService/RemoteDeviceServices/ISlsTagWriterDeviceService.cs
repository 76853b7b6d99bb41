/*
 * Extends the blockable device service for SlsTagWriterDeviceModel with settable callbacks for
 * device errors and for instrument search responses.
 */
namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    using System;

    using Elronex.AlphaControl.Domain.Models;
    
    public interface ISlsTagWriterDeviceService :
        IBlockableDeviceService<SlsTagWriterDeviceModel>
    {
        EventHandler<TagWriterDeviceErrorArgs> DeviceError { get; set; }

        EventHandler<SlsTagWriterInstrumentSearchResponseArgs> InstrumentSearchResponse { get; set; }
    }
}
