namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ConfigTags
{
    /// <summary>
    /// The view model of one G1 Bluetooth name tag.
    /// </summary>
    public interface IG1BluetoothNameTagViewModel : IG1TagDetailsViewModel
    {
    }
}
