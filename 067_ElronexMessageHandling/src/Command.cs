using System;

namespace Elronex.MessageHandling
{
    /// <summary>
    /// Command is little data structure that consist of data for command execution,
    /// command that will be executed and the expected acknowledgement.
    /// </summary>
    public class Command
    {
        public Byte[] CommandData { get; set; }
        public Byte CommandId { get; set; }
        public Byte Acknowledgement { get; set; }

        /// <summary>
        /// Only the payload is set here, so CommandId and Acknowledgement stay zero until assigned.
        /// </summary>
        public Command(Byte[] commandData)
        {
            this.CommandData = commandData;
        }

        /// <summary>
        /// The byte array is stored as given, not copied, so later changes by the caller show
        /// through.
        /// </summary>
        public Command(Byte[] data, Byte command, Byte acknowledgement)
        {
            CommandData = data;
            CommandId = command;
            Acknowledgement = acknowledgement;
        }
    }
}
