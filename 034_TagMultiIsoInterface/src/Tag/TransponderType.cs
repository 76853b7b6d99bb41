namespace Tag.MultiIsoInterface.Tag
{
    /// <summary>
    /// The values count up from 0 in this order, so new members go before All or at the end, never
    /// in between.
    /// </summary>
    public enum TransponderType
    {
        Mifare1K = 0x00,
        Mifare2K,
        Mifare4K,
        MifareUltralight,
        MifareUltralightC,
        ISO14443A,
        ISO14443B,
        ISO15693,
        CodeSl2,
        CodeSl2S,
        TagitHfiPlusInlay,
        TagitHfiPlusChip,
        TagitHfiStd,
        TagitHfiPro,
        SRX,
        Srt512,
        Sri512,
        Sri2K,
        Sri4K,
        Srix4K,
        PicoPass,
        All,

        // Names the tag domain (063) and tag manager (064) use for the types above.
        Tag_it_1 = TagitHfiPlusInlay,
        Tag_it_2 = TagitHfiPlusChip,
        Tag_it_3 = TagitHfiStd,
        Tag_it_4 = TagitHfiPro,
        S12_1 = CodeSl2,
        S12_2 = CodeSl2S,
        Tag13_56MHz_G1 = CodeSl2,
        Tag13_56MHz_G2 = CodeSl2S,
        Tag13_56MHz_RW = TagitHfiPlusInlay,
        Tag13_56MHz_ISO15693 = ISO15693,
        // Asset tag kinds the tag manager (064) names; no reader reports them.
        HardAssetTag = All + 1,
        Gen1AssetTag
    }
}
