using System;

namespace Lib.TagManager.Messages
{
    /// <summary>
    /// Message pertaining to a Transponder being found
    /// </summary>
    public class TransponderFoundMessage
    {
        public G1TagType Type { get; private set; }

        public String Uuid { get; private set; }

        /// <summary>
        /// Uuid is stored as given, without checks.
        /// </summary>
        public TransponderFoundMessage(G1TagType type, String uuid)
        {
            Type = type;
            Uuid = uuid;
        }
    }
}
