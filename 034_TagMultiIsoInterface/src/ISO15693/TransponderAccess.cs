/*
 * Builds the parts of an ISO 15693 request for one command: the command code byte, the
 * request-flags byte, and the tag's unique id in both byte orders. The constructor stores the id
 * as given along with a reversed copy. For five commands, it also computes RequestModeValue
 * through TransponderRequestMode.GetRequestFlags; for any other command, RequestModeValue stays 0.
 * Callers read the results through properties that only the constructor sets.
 */
using System.Collections.Generic;

namespace Tag.MultiIsoInterface.ISO15693
{
    public class TransponderAccess
    {
        /// <summary>
        /// uniqueId must not be null, because its Count is read immediately.
        /// </summary>
        public TransponderAccess(List<byte> uniqueId, TransponderCommand commandCode, TransponderRequestMode.AddressFlag addressed,
            TransponderRequestMode.OptionFlag option = TransponderRequestMode.OptionFlag.Reset)
        {
            // With an empty id, both id properties stay null rather than becoming empty lists, so
            // callers must check for null.
            UniqueIdBigEndian = null;
            UniqueIdLittleEndian = null;
            if (uniqueId.Count > 0)
            {
                // The caller's list is kept by reference; only the little-endian list is a new
                // copy. For example, 01 02 03 gives 03 02 01 as UniqueIdLittleEndian.
                UniqueIdBigEndian = uniqueId;
                UniqueIdLittleEndian = EndianSwap(uniqueId);
            }

            CommandCode = commandCode;

            // AddressFlag.Set has the value 0, so it is compared by name rather than treated as a
            // number or bool.
            Addressed = addressed == TransponderRequestMode.AddressFlag.Set;

            // A command that needs request flags must have its own case here; otherwise
            // RequestModeValue stays 0.
            switch (commandCode)
            {
                case TransponderCommand.ReadSingleBlock:
                {
                    var selectFlag = TransponderRequestMode.SelectFlag.Set;
                    if (addressed == TransponderRequestMode.AddressFlag.Set)
                    {
                        // Reset becaues addressed and selected commands aren't valid
                        selectFlag = TransponderRequestMode.SelectFlag.Reset;
                    }
                
                    // Example: addressed Set with option Reset clears select, setting bits 5 and 1
                    // for 0x22. Addressed Reset with option Set keeps select, setting bits 6, 4
                    // and 1 for 0x52.
                    RequestModeValue = TransponderRequestMode.GetRequestFlags(selectFlag,
                        addressed,
                        option,
                        TransponderRequestMode.ProtocolExtensionFlag.Reset,
                        TransponderRequestMode.SubCarrierFlag.Reset,
                        TransponderRequestMode.DataRateFlag.Set);
                }                
                    break;
                // Identical to the ReadSingleBlock case: select only when not addressed, protocol
                // extension and subcarrier off, data rate on. The LockBlock, WriteDsfId and
                // GetSystemInfo cases below repeat the same code.
                case TransponderCommand.WriteSingleBlock:
                {
                    var selectFlag = TransponderRequestMode.SelectFlag.Set;
                    if (addressed == TransponderRequestMode.AddressFlag.Set)
                    {
                        // Reset becaues addressed and selected commands aren't valid
                        selectFlag = TransponderRequestMode.SelectFlag.Reset;
                    }
                
                    RequestModeValue = TransponderRequestMode.GetRequestFlags(selectFlag,
                        addressed,
                        option,
                        TransponderRequestMode.ProtocolExtensionFlag.Reset,
                        TransponderRequestMode.SubCarrierFlag.Reset,
                        TransponderRequestMode.DataRateFlag.Set);
                }                
                    break;
                case TransponderCommand.LockBlock:
                {
                    var selectFlag = TransponderRequestMode.SelectFlag.Set;
                    if (addressed == TransponderRequestMode.AddressFlag.Set)
                    {
                        // Reset becaues addressed and selected commands aren't valid
                        selectFlag = TransponderRequestMode.SelectFlag.Reset;
                    }
                
                    RequestModeValue = TransponderRequestMode.GetRequestFlags(selectFlag,
                        addressed,
                        option,
                        TransponderRequestMode.ProtocolExtensionFlag.Reset,
                        TransponderRequestMode.SubCarrierFlag.Reset,
                        TransponderRequestMode.DataRateFlag.Set);
                }                
                    break;
                case TransponderCommand.WriteDsfId:
                {
                    var selectFlag = TransponderRequestMode.SelectFlag.Set;
                    if (addressed == TransponderRequestMode.AddressFlag.Set)
                    {
                        // Reset becaues addressed and selected commands aren't valid
                        selectFlag = TransponderRequestMode.SelectFlag.Reset;
                    }

                    RequestModeValue = TransponderRequestMode.GetRequestFlags(selectFlag,
                        addressed,
                        option,
                        TransponderRequestMode.ProtocolExtensionFlag.Reset,
                        TransponderRequestMode.SubCarrierFlag.Reset,
                        TransponderRequestMode.DataRateFlag.Set);
                }                
                    break;
                case TransponderCommand.GetSystemInfo:
                {
                    var selectFlag = TransponderRequestMode.SelectFlag.Set;
                    if (addressed == TransponderRequestMode.AddressFlag.Set)
                    {
                        // Reset becaues addressed and selected commands aren't valid
                        selectFlag = TransponderRequestMode.SelectFlag.Reset;
                    }

                    RequestModeValue = TransponderRequestMode.GetRequestFlags(selectFlag,
                        addressed,
                        option,
                        TransponderRequestMode.ProtocolExtensionFlag.Reset,
                        TransponderRequestMode.SubCarrierFlag.Reset,
                        TransponderRequestMode.DataRateFlag.Set);
                }
                break;
                // Other commands, such as ReadMultiBlock or None, leave RequestModeValue at 0.
                default:
                break;
            }
        }

        public TransponderCommand CommandCode { get; private set; }

        /// <summary>
        /// Casts the byte-backed enum directly; for example, ReadSingleBlock gives 0x20.
        /// </summary>
        public byte CommandCodeValue
        {
            get { return (byte)CommandCode; }
        }

        /// <summary>
        /// Stays 0 when the command has no case in the constructor.
        /// </summary>
        public byte RequestModeValue { get; private set; }

        public bool Addressed { get; private set; }

        public List<byte> UniqueIdLittleEndian { get; private set; }

        public List<byte> UniqueIdBigEndian { get; private set; }

        /// <summary>
        /// Copies the id into a new list before reversing, so the caller's sequence is left
        /// untouched.
        /// </summary>
        private static List<byte> EndianSwap(IEnumerable<byte> orignalId)
        {
            var newId = new List<byte>();
            newId.AddRange(orignalId);
            newId.Reverse();
            return newId;
        }
    }
}
