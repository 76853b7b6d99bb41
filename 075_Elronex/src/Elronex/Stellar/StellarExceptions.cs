using System;

namespace Elronex.Stellar
{
    /// <summary>
    /// Bytes from the instrument that do not hold what the converter expects.
    /// </summary>
    public class DataFormatException : Exception
    {
        public DataFormatException(string message) : base(message)
        {
        }

        public DataFormatException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A setting could not be written to the instrument; the message is the resource key of the
    /// setting (e.g. "resGeneralOptions"), which the dialogs show.
    /// </summary>
    public class UpdateFailedException : Exception
    {
        public UpdateFailedException(string message) : base(message)
        {
        }

        public UpdateFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The instrument did not carry out a command (no answer or a negative answer).
    /// </summary>
    public class CommandNotSupportedException : Exception
    {
        public CommandNotSupportedException()
        {
        }
    }

    /// <summary>
    /// Header byte of the frames of the instruments that name their device type (ALTAIR 4X and
    /// the ALTAIR 5 family; the ALTAIR 5 family logs 32-bit record counts, see DetectorMeta).
    /// </summary>
    public enum DeviceId : byte
    {
        AltairFourX = 0x44,
        AltairFiveIR = 0x47,
        AltairFivePID = 0x48
    }
}
