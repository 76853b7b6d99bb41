/*
 * Adds to IDevice and IDisposable a version read, as bytes or as text limited by MaxLen, and GPIO
 * setup.
 */
using System;
using Elronex.Device.Contracts;

namespace Elronex.Device.SLS.TagWriter
{
    public interface ITagWriterDevice : IDevice, IDisposable
    {
        bool GetVersion(byte MaxLen, out byte[] Version);

        string GetVersionString(byte MaxLen);

        bool GPIOConfigure(byte GPIO);
    }
}
