/*
 * A blockable device model on a CAN bus, identified by a Guid that can be set.
 */
using System;
using Elronex.AlphaControl.Infrastructure.AlphaService;

namespace Elronex.AlphaControl.Domain.Models
{
    public interface ICanBusDeviceModel: IBlockableDevice
    {
        #region Properties

        Guid Id { get; set; }
        #endregion properties

    } // end ICanBusDeviceModel interface
} // end Models namespace
