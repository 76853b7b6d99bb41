using System;

namespace Elronex.MessageHandling
{
    public interface ICommunicationStream : IDisposable
    {
        /// <summary>
        /// Writes the specified command.
        /// </summary>
        /// <param name="command">The command.</param>
        void Write(Command command);
        /// <summary>
        /// Reads this instance.
        /// </summary>
        /// <returns></returns>
        object Read();

        /// <summary>
        /// Part of the contract alongside Write and Read; implementations report whether opening
        /// succeeded.
        /// </summary>
        bool Open();
    }
}
