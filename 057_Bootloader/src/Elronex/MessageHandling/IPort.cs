using System;

namespace Elronex.MessageHandling
{
    /// <summary>
    /// The link a protocol template runs over: Open once, then Write a command and Read its translated reply.
    /// </summary>
    public interface IPort : IDisposable
    {
        void Write(Command command);
        object Read();
        bool Open();
    }
}
