namespace Elronex.Stellar.Controllers
{
    /// <summary>
    /// Header byte of the frames of each instrument model (the same ids as devices.xml).
    /// </summary>
    public enum ProductNumber : byte
    {
        Solaris = 0x10,
        Altair = 0x33,
        AltairPro = 0x21,
        Altair2X = 0x22,
        Orion = 0x30,
        Sirius = 0x31,
        Altair4 = 0x40
    }
}
