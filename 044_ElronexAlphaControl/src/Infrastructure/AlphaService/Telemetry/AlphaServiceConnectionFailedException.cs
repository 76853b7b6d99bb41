/*
 * Raised when connecting to a device through the alpha service fails. It carries the serial id,
 * the error text and the resulting ConnectToDeviceState. The base exception message is chosen from
 * the state by GetMessage, using localized resource formats.
 */
using Elronex.AlphaService.Messages;
using Elronex.AlphaControl.Properties;
using System;

namespace Elronex.AlphaControl.Infrastructure.AlphaService.Telemetry
{
    public class AlphaServiceConnectionFailedException : Exception
    {
        public AlphaServiceConnectionFailedException(string serialId, string errorText, ConnectToDeviceState state) : base(GetMessage(serialId, errorText, state))
        {
            ErrorText = errorText;
            State = state;
            SerialId = serialId;
        }

        /// <summary>
        /// Passes null for both the serial id and the error text, so the formatted messages show no
        /// serial.
        /// </summary>
        public AlphaServiceConnectionFailedException(ConnectToDeviceState state) : this(null, null, state)
        {
        }

        public string ErrorText { get; set; }

        public ConnectToDeviceState State { get; set; }

        public string SerialId { get; set; }

        /// <summary>
        /// The Error state returns the raw error text, which is null with the state-only
        /// constructor. Blocked also inserts the error text as a second argument. Any state not
        /// listed falls back to the unknown-device format.
        /// </summary>
        private static string GetMessage(string serialId, string errorText, ConnectToDeviceState state)
        {
            switch (state)
            {

                case ConnectToDeviceState.Error:
                    return errorText;

                case ConnectToDeviceState.Rejected:
                    return string.Format(Resources.MessageAlphaServiceDeviceConnectionRejected, serialId);

                case ConnectToDeviceState.NotFound:
                    return string.Format(Resources.MessageAlphaServiceDeviceConnectionDeviceNotFound, serialId);

                case ConnectToDeviceState.Blocked:
                    return string.Format(Resources.MessageAlphaServiceDeviceConnectionDeviceAlreadyBlocked, serialId, errorText);

                default:
                    return string.Format(Resources.MessageAlphaServiceDeviceConnectionDeviceUnknown, serialId);
            }
        }

    }
}
