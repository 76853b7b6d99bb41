namespace Bootloader.WireTypes
{
    /// <summary>
    /// Command bytes of the ISP protocol.
    /// </summary>
    public enum BootloaderCommand : byte
    {
        VersionCommand = 0x11,
        ApplicationVersionCommand = 0x12,
        EraseCommand = 0x13,
        ProgramCommand = 0x14,
        CheckCommand = 0x15,
        CommitCommand = 0x16
    }

    /// <summary>
    /// Acknowledgement byte of a target reply that carries no error.
    /// </summary>
    public enum MessageType : byte
    {
        Control = 0xA0
    }
}
