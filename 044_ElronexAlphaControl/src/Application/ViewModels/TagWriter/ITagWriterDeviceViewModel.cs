using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter
{
    /// <summary>
    /// All view models used for displaying the tag writer device state can have this type.
    /// </summary>
    public interface ITagWriterDeviceViewModel
    {
        /// <summary>
        /// Assigning this switches the device whose state is shown.
        /// </summary>
        IAlphaTagWriterDeviceService TagWriterDevice { get; set; }
    }
}
