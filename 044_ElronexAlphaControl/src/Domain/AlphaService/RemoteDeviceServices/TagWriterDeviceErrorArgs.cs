/*
 * Event arguments carrying one tag writer error code, fixed at construction because the setter is
 * private.
 */
using System;
using Elronex.Device.TagWriter.Messages;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    public class TagWriterDeviceErrorArgs : EventArgs
    {
        public TagWriterDeviceErrorArgs(TagWriterDeviceResponse.ErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }

        public TagWriterDeviceResponse.ErrorCode ErrorCode { get; private set; }
    }
}
