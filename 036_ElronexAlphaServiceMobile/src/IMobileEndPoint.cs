/*
 * A named, disposable mobile endpoint that reports Connected or Disconnected and describes its
 * connection as an AvailableCloudConnectionResponse entry.
 */
using System;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaService.Mobile
{
    public interface IMobileEndPoint : IDisposable
    {
        string Name { get; }
        MobileEndPointState State { get; }

        AvailableCloudConnectionResponse.Connection GetConnectionInfo();
    }

    public enum MobileEndPointState
    {
        Connected,
        Disconnected
    }

}
