using Elronex.Library.Extensions;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    using Elronex.Library;

    /// <summary>
    /// This is the inner message sended between RFI module and ICM and will be included into UpMessage.
    /// For further information see ICM manual in "AlphaBase Komponenten"
    /// </summary>
    class IcmMessageAttribute : MessageAttribute
    {
        public IcmMessageAttribute(IcmMessageCommand command, AlphaBaseDeviceType sender, AlphaBaseDeviceType receiver)
        {
            MinContentLength = 21;
            Command = command;
            Sender = sender;
            Receiver = receiver;
        }

        public IcmMessageCommand Command { get; set; }

        /// <summary>
        /// Needs at least 8 bytes. Byte 5 must be one of the two values IcmMessageSurrogate writes
        /// or reads as the command, and byte 7 is the ICM command.
        /// </summary>
        internal override bool ContainedInStream(byte[] bytes)
        {
            if (bytes[5] != 0x52 && bytes[5] != 0x50)
                return false;
            return bytes[7] == (byte)Command;
        }
    }
}
