/*
 * Adapts an ICommunicationStream to IPort by forwarding Write, Read and Open unchanged to the
 * wrapped stream. Disposing the port disposes that stream.
 */
using Elronex.MessageHandling;

namespace Bootloader
{
    public class GenericPort : IPort
    {
        private readonly ICommunicationStream _communicationStream;
        private bool _disposed;

        public GenericPort(ICommunicationStream communicationStream)
        {
            _communicationStream = communicationStream;
        }

        public void Write(Command command)
        {
            _communicationStream.Write(command);
        }

        public object Read()
        {
            return _communicationStream.Read();
        }

        public bool Open()
        {
            return _communicationStream.Open();
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag lets the stream be disposed at most once, however many times Dispose is
            // called.
            if (!_disposed)
            {
                if (disposing)
                {
                    _communicationStream.Dispose();
                }
            }
            _disposed = true;
        }
       
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
