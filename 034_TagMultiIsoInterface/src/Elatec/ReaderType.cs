namespace Tag.MultiIsoInterface.Elatec
{
    /// <summary>
    /// The nonzero values are explicit, so other code may depend on the exact numbers.
    /// </summary>
    public enum ReaderType
    {
        Unknown = 0,
        Mifare = 0x01,
        MultiISO = 0x02,
        // The name the tag domain (063) reads the reader's module by.
        RfidModule = MultiISO,
    }

}
