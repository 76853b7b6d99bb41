using ProtoBuf;

namespace Elronex.AlphaControl.Reports.Messages
{
    /// <summary>
    /// Designates the service report which will be printed.
    /// </summary>
    [ProtoContract]
    public enum ServiceReport
    {
        /// <summary>
        /// List all user which are available.
        /// </summary>
        [ProtoEnum]
        ListAllUsers
    }
}
