using System;

namespace Elronex.Device.M1.Bt
{
    /// <summary>
    /// Raised to a callback when no connection to the unit could be made.
    /// </summary>
    public class CouldNotConnectException : Exception
    {
        public CouldNotConnectException()
            : base("Could not connect to the bluetooth device.")
        {
        }
    }
}
