using Elronex.MessageHandling;

namespace SessionLayer
{
    /// <summary>
    /// A session is what a communication template reads from and writes to.
    /// </summary>
    public interface ISession : IDeviceReaderWriter
    {
    }
}
