namespace Elronex.AlphaControl.Presentation.Localization
{
    /// <summary>
    /// Prefixes the tag views write before hexadecimal numbers (G1 tag id, BT82 name, ISO 15693 serial number).
    /// </summary>
    public static class OutputEncoding
    {
        public static readonly string G1HexString = "0x";

        public static readonly string Bt82HexString = "0x";

        public static readonly string Iso15693HexString = "0x";
    }
}
