/*
 * Debug payloads: a connect marker with no data, and a first-connect message that carries Guid and
 * SerialId.
 */
namespace Elronex.AlphaService.Addin.AlphaBase
{
    internal class DebugMessageConnect : DebugMessage
    {
    }

    internal class DebugMessageFirstConnect : DebugMessage
    {
        internal string Guid { get; set; }
        internal string SerialId { get; set; }
    }
}
