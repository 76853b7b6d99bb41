/*
 * Extends the blockable device service for G1TagWriterDeviceModel with a settable callback for
 * state change events.
 */
namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    using System;

    using Elronex.AlphaControl.Domain.Models;
    
    public interface IG1TagWriterDeviceService :
        IBlockableDeviceService<G1TagWriterDeviceModel>
    {
        EventHandler<G1TagWriterStateChangedEventArgs> G1TagWriterStateChanged { get; set; }
    }
}
