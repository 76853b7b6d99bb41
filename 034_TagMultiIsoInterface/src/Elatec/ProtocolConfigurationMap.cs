/*
 * Settable bag of reader protocol options. A new instance starts with every boolean false and the
 * reset recovery multiplier at zero.
 */
namespace Tag.MultiIsoInterface.Elatec
{
    public class ProtocolConfigurationMap
    {
        public ProtocolConfigurationMap()
        {
            // Reset is private, so these defaults apply only at construction; after that, callers
            // set each property directly.
            Reset();
        }

        private void Reset()
        {
            ExtendId = false;
            NewSerialMode = false;
            MultiTag = false;
            AutoStart = false;
            DisableStartupMessage = false;
            NoisyEnvironment = false;
            ReqAExtId = false;
            TagInfo = false;
            BinaryProtocol = false;
            BinaryTimeout = false;
            ResetRecoveryTimeMultiplier = 0;
        }

        public bool AutoStart { get; set; }

        public bool BinaryProtocol { get; set; }

        public bool BinaryTimeout { get; set; }
        
        public bool DisableStartupMessage { get; set; }
        
        public bool ExtendId { get; set; }
        
        public bool MultiTag { get; set; }
        
        public bool NewSerialMode { get; set; }
        
        public bool NoisyEnvironment { get; set; }

        public bool ReqAExtId { get; set; }

        /// <summary>
        /// No range check is made, so any int is stored as given, including negative values.
        /// </summary>
        public int ResetRecoveryTimeMultiplier { get; set; }

        public bool TagInfo { get; set; }
    }
}
