/*
 * Packs ISO 15693 request flags into one byte. Every flag enum has Set = 0 and Reset = 1, and each
 * builder turns a Set argument into its bit. GetRequestFlags builds ordinary requests.
 * GetRequestFlagsInventory always sets bit 2 and uses bits 4 and 5 for AFI and slot count. Neither
 * method ever sets bit 7.
 */
namespace Tag.MultiIsoInterface.ISO15693
{
    public class TransponderRequestMode
    {
        /// <summary>
        /// Set is the zero value, so default(AfiFlag) and any unassigned field of these enums mean
        /// Set.
        /// </summary>
        public enum AfiFlag
        {
            Set = 0,
            Reset = 1
        }

        public enum AddressFlag
        {
            Set = 0,
            Reset = 1
        }

        public enum DataRateFlag
        {
            Set = 0,
            Reset = 1
        }

        public enum InventoryFlag
        {
            Set = 0,
            Reset = 1
        }

        public enum NbSlotsFlag
        {
            Set = 0,
            Reset = 1
        }

        public enum OptionFlag
        {
            Set = 0,
            Reset = 1
        }

        public enum ProtocolExtensionFlag
        {
            Set = 0,
            Reset = 1
        }
        public enum SelectFlag
        {
            Set = 0,
            Reset = 1
        }

        public enum SubCarrierFlag
        {
            Set = 0,
            Reset = 1
        }

        /// <summary>
        /// With the defaults, protocol extension and subcarrier are off and data rate is on. So
        /// GetRequestFlags(Set, Reset, Reset) returns 0x12, with bits 4 and 1 set.
        /// </summary>
        public static byte GetRequestFlags(SelectFlag select, AddressFlag address, OptionFlag option,
            ProtocolExtensionFlag protocolExtension = ProtocolExtensionFlag.Reset,
            SubCarrierFlag subCarrier = SubCarrierFlag.Reset, DataRateFlag dataRate = DataRateFlag.Set)
        {
            // Bit 2 is never set here, so the byte is always a non-inventory request.
            byte requestModeFlags = 0;
            if (subCarrier == SubCarrierFlag.Set)
                requestModeFlags |= (byte) (0x01 << 0);
            
            if (dataRate == DataRateFlag.Set)
                requestModeFlags |= (byte) (0x01 << 1);
            
            if (protocolExtension == ProtocolExtensionFlag.Set)
                requestModeFlags |= (byte) (0x01 << 3);
            
            if (select == SelectFlag.Set)
                requestModeFlags |= (byte) (0x01 << 4);
            
            // Select (bit 4) and address (bit 5) may both be set by this method; TransponderAccess
            // clears select when a request is addressed.
            if (address == AddressFlag.Set)
                requestModeFlags |= (byte) (0x01 << 5);
            
            if (option == OptionFlag.Set)
                requestModeFlags |= (byte) (0x01 << 6);

            return requestModeFlags;
        }

        public static byte GetRequestFlagsInventory(ProtocolExtensionFlag protocolExtension, AfiFlag AFI, NbSlotsFlag nbSlots, OptionFlag option, 
            SubCarrierFlag subCarrier = SubCarrierFlag.Reset, DataRateFlag dataRate = DataRateFlag.Set)
        {
            byte requestModeFlags = 0;
            if (subCarrier == SubCarrierFlag.Set)
                requestModeFlags |= (byte)(0x01 << 0);

            if (dataRate == DataRateFlag.Set)
                requestModeFlags |= (byte)(0x01 << 1);

            // Bit 2 is set unconditionally, so every byte from this builder marks an inventory
            // request.
            requestModeFlags |= (byte)(0x01 << 2);

            if (protocolExtension == ProtocolExtensionFlag.Set)
                requestModeFlags |= (byte)(0x01 << 3);

            // Here bit 4 carries the AFI flag, the same position that select uses in
            // GetRequestFlags.
            if (AFI == AfiFlag.Set)
                requestModeFlags |= (byte)(0x01 << 4);

            // Example: AFI, nbSlots, option and protocol extension all passed as Reset, with
            // default subcarrier and data rate, give 0x06 (bits 2 and 1). Passing nbSlots as Set
            // instead gives 0x26.
            if (nbSlots == NbSlotsFlag.Set)
                requestModeFlags |= (byte)(0x01 << 5);

            if (option == OptionFlag.Set)
                requestModeFlags |= (byte)(0x01 << 6);

            return requestModeFlags;
        }
    }
}
