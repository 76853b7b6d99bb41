/*
 * Converts between the app's OperationStatus and the M1 and G1 Bluetooth message OperationStatus
 * by plain enum casts. This keeps the numeric value unchanged, so the mapping depends on the enums
 * sharing values, and a value with no matching member passes through without error.
 */
using M1BtMessages = Elronex.Device.M1.Bt.Messages;
using G1BtMessages = Elronex.Device.G1.Bt.Messages;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    public static class OperationStatusExtensions
    {
        public static OperationStatus AsOperationStatus(this M1BtMessages.OperationStatus status)
        {
            return (OperationStatus)status;
        }

        public static M1BtMessages.OperationStatus AsM1OperationStatus(this OperationStatus status)
        {
            return (M1BtMessages.OperationStatus)status;
        }

        public static OperationStatus AsOperationStatus(this G1BtMessages.OperationStatus status)
        {
            return (OperationStatus)status;
        }

        public static G1BtMessages.OperationStatus AsG1OperationStatus(this OperationStatus status)
        {
            return (G1BtMessages.OperationStatus)status;
        }
    }
}
