namespace ISP
{
    /// <summary>
    /// Reply bytes of the ISP protocol.
    /// </summary>
    public class Command
    {
        /// <summary>Result byte of the image check (command 0x15).</summary>
        public enum ReplyCode : byte
        {
            Success = 0x01,
            CheckCrcMismatch = 0x51,
            ProgramTooSmall = 0x52,
            ProgramTooBig = 0x53,
            HardwareError = 0x54
        }

        /// <summary>Acknowledgement byte a target sends besides the ack/nack codes.</summary>
        public enum TargetResponse : byte
        {
            NackBusy = 0xB0
        }
    }
}
