/*
 * Extends the blockable device service for M1TagWriterDeviceModel with settable callbacks for
 * device errors and for instrument search responses.
 */
namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    using System;
    
    using Elronex.AlphaControl.Domain.Models;
    
    public interface IM1TagWriterDeviceService :
        IBlockableDeviceService<M1TagWriterDeviceModel>
    {
        EventHandler<TagWriterDeviceErrorArgs> DeviceError { get; set; }

        EventHandler<M1TagWriterInstrumentSearchResponseArgs> InstrumentSearchResponse { get; set; }
    }
}
