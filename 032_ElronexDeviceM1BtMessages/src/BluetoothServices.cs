/*
 * Names the Bluetooth service for config, log and bootload links; all three constants hold one
 * value.
 */
namespace Elronex.Device.M1.Bt.Messages
{
    public static class BluetoothServices
    {
        public const string ConfigService = "SPP_Service";
        public const string LogService = "SPP_Service";
        public const string BootloadService = "SPP_Service";
    }
}
