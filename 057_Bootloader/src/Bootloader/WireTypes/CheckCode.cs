/*
 * Three-byte reply to the check command: ack, command echo and the check result that BootApp turns
 * into text. Equals compares all three bytes.
 */
using System.Runtime.InteropServices;
using Elronex.Serialization;

namespace Bootloader.WireTypes
{
    [LittleEndian]
    [StructLayout(LayoutKind.Explicit)]
    public struct CheckCode
    {
        [FieldOffset(0)] public byte AcknowledgementResponse;
        [FieldOffset(1)] public byte CommandEcho;
        [FieldOffset(2)] public byte CheckResponse;

        public bool Equals(CheckCode code)
        {
            return
                AcknowledgementResponse == code.AcknowledgementResponse &&
                CommandEcho == code.CommandEcho &&
                CheckResponse == code.CheckResponse;
        }
    }
}
