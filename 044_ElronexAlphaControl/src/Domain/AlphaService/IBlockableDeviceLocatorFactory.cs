/*
 * Supplies a blockable device locator and the blockable device handlers, and activates the add-in.
 */
using System.Collections.Generic;
using Elronex.AlphaControl.Infrastructure.AlphaService;

namespace Elronex.AlphaControl.Domain.AlphaService
{
    public interface IBlockableDeviceLocatorFactory
    {
        IBlockableDeviceLocator Get();

        IEnumerable<IBlockableDeviceHandler> GetDeviceHandler();
        void ActivateAddin();
    }
}
