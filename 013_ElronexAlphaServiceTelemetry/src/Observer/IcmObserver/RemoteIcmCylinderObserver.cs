/*
 * Reuses the cylinder pressure calculation for ICMs on every node, not only the local one. It
 * calculates only for an IAlphaScout that has lost its link. Non-scout ICMs and companions with
 * manually attached cylinders do not qualify here.
 */
using System.Linq;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Library.Threading;

namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    public class RemoteIcmCylinderObserver : ConnectedDeviceIcmCylinderObserver
    {
        public RemoteIcmCylinderObserver(IBackgroundTimer backgroundTimer)
            : base(backgroundTimer)
        {
        }

        protected override bool CheckCalculatePressureIsRequired(IIcm icm)
        {
            // Anything that is not an IAlphaScout gives null, which fails the == true test.
            return (icm as IAlphaScout)?.HasLostLink == true
                && CheckCalculatePressureHasStarted(icm);
        }

        protected override IIcm GetIcmOfCylinder(ICylinder cylinder)
        {
            // Flattens the base stations of all nodes and returns the first ICM that holds the
            // cylinder, or null.
            return Telemetry.Nodes
                .SelectMany(x => x.BaseStations)
                .SelectMany(x => x.Icms)
                .FirstOrDefault(y => y.Peripherals.Contains(cylinder));
        }
    }
}
