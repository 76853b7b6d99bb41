/*
 * Lower and upper bounds for the system pressure alarm value.
 */
namespace Elronex.Device.M1.Bt
{
    public static class M1BluetoothConstants
    {
        public const double MINIMUM_SYSTEM_PRESSURE_ALARM = 50;
        public const double MAXIMUM_SYSTEM_PRESSURE_ALARM = 159.0;
    }
}
