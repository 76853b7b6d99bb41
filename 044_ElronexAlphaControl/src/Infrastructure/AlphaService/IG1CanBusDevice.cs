/*
 * A blockable G1 device on the CAN bus, identified by a Guid; Copy fills its state from a device
 * entry of an available-devices response.
 */
using System;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    public interface IG1CanBusDevice : ICanBusDevice, IBlockableDevice
    {
        #region Properties

        Guid Id { get; set; }

        #endregion properties

        #region Methods

        void Copy(AvailableG1CanBusDevicesResponse.G1CanBusDevice sourceDevice);

        #endregion methods
    } // end IG1CanBusDevice interface
} // end namespace
