using System;
using Elronex.Device.TagWriter.Messages;

namespace Elronex.Device.TagWriter.Messages.Device;

/// <summary>
/// Base type, so callers can catch timeouts and device errors together.
/// </summary>
public class TagWriterException : Exception
{
}

/// <summary>
/// Thrown when Send returns null. The type name is spelled as it stands and is referenced by that
/// name.
/// </summary>
public class TagWriterTimoutException : TagWriterException
{
}

/// <summary>
/// Carries the device's non-NONE error code so callers can tell failures apart, for example
/// TAGWRITER_INVALID_TAG from SCOUT_NOT_CONNECTED.
/// </summary>
public class TagWriterErrorException : TagWriterException
{
    /// <summary>
    /// Create new instance
    /// </summary>
    /// <param name="errorCode"></param>
    public TagWriterErrorException(TagWriterDeviceResponse.ErrorCode errorCode)
    {
        // The setter is private, so the code is fixed at construction.
        ErrorCode = errorCode;
    }

    /// <summary>
    /// Error code from the device
    /// </summary>
    public TagWriterDeviceResponse.ErrorCode ErrorCode { get; private set; }
}
