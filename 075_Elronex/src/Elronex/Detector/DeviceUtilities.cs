/*
 * Turns a model name and firmware version into a per-revision copy of the matching detector
 * description.
 */
using System;

namespace Elronex.Detector
{
    public static class DeviceUtilities
    {
        public static GasDetector GetAdapter(String model, Decimal version, Byte header)
        {
            return DetectorMeta.LoadDetector(SupportedDeviceUtility.ToSupportedDevice(model), version);
        }
    }
}
