/*
 * Two-byte reply to the erase, write and end commands: ack and command echo. Equals compares both
 * bytes.
 */
using System.Runtime.InteropServices;
using Elronex.Serialization;

namespace Bootloader.WireTypes
{
    [LittleEndian]
    [StructLayout(LayoutKind.Explicit)]
    public struct ReplyCode
    {
        [FieldOffset(0)] public byte AcknowledgementResponse;
        [FieldOffset(1)] public byte CommandEcho;

        public bool Equals(ReplyCode code)
        {
            return
                AcknowledgementResponse == code.AcknowledgementResponse &&
                CommandEcho == code.CommandEcho;
        }
    }
}
