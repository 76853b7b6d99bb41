/*
 * Wraps one ICommunicationStream as an ISession, forwarding every call to it unchanged; both
 * Dispose and Close dispose that stream.
 */
using Elronex.MessageHandling;

namespace SessionLayer
{
    public class GenericSession : ISession
    {
        private readonly ICommunicationStream communicationStream;

        public GenericSession(ICommunicationStream communicationStream)
        {
            this.communicationStream = communicationStream;
        }

        public void Dispose()
        {
            communicationStream.Dispose();
        }

        public void Write(Command command)
        {
            communicationStream.Write(command);
        }

        /// <summary>
        /// Returns the stream's result as a plain object, so callers must cast it themselves.
        /// </summary>
        public object Read()
        {
            return communicationStream.Read();
        }

        public void Close()
        {
            communicationStream.Dispose();
        }

        public bool Open()
        {
           // The success flag comes straight from the stream.
           return communicationStream.Open();
        }
    }
}
