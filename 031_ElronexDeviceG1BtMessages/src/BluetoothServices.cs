/*
 * Declares four string constants naming Bluetooth services: config, log, bootload and console.
 */
namespace Elronex.Device.G1.Bt.Messages
{
   public static class BluetoothServices
    {
        public const string ConfigService = "config";
        public const string LogService = "log";
        public const string BootloadService = "bootload";
        public const string ConsoleService = "console";
    }
}
