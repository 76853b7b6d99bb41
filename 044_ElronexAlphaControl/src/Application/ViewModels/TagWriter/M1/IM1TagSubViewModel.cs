/*
 * Contract for an M1 tag sub-screen, bound through Caliburn.Micro display names and property
 * change notification. It carries read and write callbacks, flags for its commands, a favorite
 * flag and a list position. It also has methods that test and then show a read response and that
 * react to transponder state.
 */
using System;
using System.ComponentModel;
using Caliburn.Micro;
using Elronex.Device.SLS.TagWriter.Messages;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IM1TagSubViewModel : IHaveDisplayName, INotifyPropertyChanged
    {
        string Description { get; set; }
        string Header { get; }
        /// <summary>
        /// Settable here, unlike on IM1ConfigSubViewModel, where it is read-only.
        /// </summary>
        bool IsWriteableMessage { get; set; }
        bool IsLicensed { get; }
        
        bool CanWrite { get; }
        bool CanReset { get; }
        bool CanSave { get; }
        bool CanAdd { get; }
        bool CanGoBack { get; }
        bool IsFavorite { get; set; }
        int ListIndex { get; }
        /// <summary>
        /// Each callback takes an object plus a second delegate that accepts an object.
        /// </summary>
        Action<object, Action<object>> ReadAction { get; set; }
        Action<object, Action<object>> WriteAction { get; set; }

        void Write();
        void Reset();
        void Save();
        void Add();
        bool Back();
        /// <summary>
        /// Takes the same response type as DisplayTag, so a response can be checked before it is
        /// shown.
        /// </summary>
        bool CanDisplayTag(M1TagConfigurationReadResponse contents);
        void DisplayTag(M1TagConfigurationReadResponse contents);
        void OnTagWriterStateChanged(ITransponderInfo transponderInfo);
    }
}
