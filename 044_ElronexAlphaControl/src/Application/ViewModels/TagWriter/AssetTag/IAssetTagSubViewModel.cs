using Caliburn.Micro;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.AlphaControl.Domain.Models;
using System;
using System.ComponentModel;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag
{
    /// <summary>
    /// Common interface for all asset tags displayed.
    /// </summary>
    public interface IAssetTagSubViewModel : IHaveDisplayName, INotifyPropertyChanged
    {
        /// <summary>
        /// Updates state even when not visible so the tag shows without delay.
        /// </summary>
        void OnTagWriterStateChanged(G1TagWriterStateChanged.DeviceState state);

        /// <summary>
        /// For responsiveness it's best to call this method when a user hovers over the corresponding tag in a list.
        /// </summary>
        bool CanDisplayTag(G1TagContents contents, bool forceDisplay);

        /// <summary>
        /// Call only after CanDisplayTag returned true for the contents.
        /// </summary>
        void DisplayTag(G1TagContents contents);

        /// <summary>
        /// Raised when the view model wants a tag read from the writer.
        /// </summary>
        event EventHandler<ReadRequestEventArgs> RequestRead;
    }
}
