/*
 * Declares the disposable contract for one tag writer device: its identity, availability, tag
 * type, connected endpoint, connecting and refreshing.
 */
using Lib.TagManager;
using System;

namespace Elronex.AlphaService.Addin.G1.TagWriter
{
    public interface ITagWriter : IDisposable
    {
        Guid Id { get; }
        bool IsAvailable { get; }
        G1TagType AvailableTagType { get; }
        string ConnectedEndPoint { get; }
        void ConnectToEndpoint(string senderEndpoint);
        void ForceRefresh();
    }
}
