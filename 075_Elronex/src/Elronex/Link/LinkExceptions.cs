using System;

namespace Elronex.Link
{
    /// <summary>
    /// The connected instrument lacks the feature a dialog was asked for.
    /// </summary>
    public class FeatureUnavailableException : Exception
    {
        public FeatureUnavailableException()
        {
        }
    }

    /// <summary>
    /// The connected instrument is not the model the dialog handles.
    /// </summary>
    public class InvalidDeviceException : Exception
    {
        public InvalidDeviceException()
        {
        }
    }

    /// <summary>
    /// A session that is not open was asked for.
    /// </summary>
    public class InvalidSessionException : Exception
    {
        public InvalidSessionException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A session file could not be written or read.
    /// </summary>
    public class StorageException : Exception
    {
        public StorageException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Alarm setpoints that break the rules of their gas (the message is shown to the user).
    /// </summary>
    public class InvalidAlarmExceptionException : Exception
    {
        public InvalidAlarmExceptionException(string message) : base(message)
        {
        }
    }
}
