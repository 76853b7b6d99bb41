/*
 * Holds the kind codes found in the first four bytes of each debug frame, and the common base
 * class of debug payload objects.
 */
namespace Elronex.AlphaService.Addin.AlphaBase
{
    internal enum DebugMessageType
    {
        dmAltairData = 0x0000,
        dmConnect = 0x0001,
        dmFirstConnect = 0x0002,
        dmProtocol = 0x0003,
        /// <summary>
        /// not supported
        /// </summary>
        dmLogText = 0x0004
    }
    internal class DebugMessage
    {
    }
}
