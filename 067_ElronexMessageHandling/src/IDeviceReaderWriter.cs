using System;

namespace Elronex.MessageHandling
{
    /// <summary>
    /// This interface defines the behavior of the device stream.
    /// </summary>
    public interface IDeviceReaderWriter : IDisposable
    {
        /// <summary>
        /// Writes the specified Command.
        /// </summary>
        /// <param name="command"></param>
        void Write(Command command);

        /// <summary>
        /// Reads this instance.
        /// </summary>
        /// <returns></returns>
        object Read();

        /// <summary>
        /// Closes this instance.
        /// </summary>
        void Close();

        /// <summary>
        /// Opens this instance.
        /// </summary>
        /// <returns></returns>
        bool Open();
    }
}
