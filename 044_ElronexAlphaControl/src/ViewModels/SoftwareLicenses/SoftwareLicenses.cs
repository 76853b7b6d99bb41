/*
 * Describes a software license entry with a name, link, text and a Software or License type.
 */
namespace Elronex.AlphaControl.ViewModels.SoftwareLicenses
{
    public interface ISoftwareLicense
    {
        string Name { get; }
        string Link { get; }
        string Text { get; }
        SoftwareLicenseType LicenseType { get; }
    }

    public enum SoftwareLicenseType
    {
        Software,
        License       
    }

}
