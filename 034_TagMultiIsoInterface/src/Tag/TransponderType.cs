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
        All
    }
}
