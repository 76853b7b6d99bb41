using ELRONEX.PersonnelTag;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ConfigTags;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.PersonnelTags;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ResourceAssignmentTags;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.SpecialTags;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using System;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    /// <summary>
    /// Our G1 tags can have multiple view models each because one tag is represented by multiple tags in the view.
    /// </summary>
    public interface IG1TagDetailsViewModel
    {
        /// <summary>
        /// Gets the currently set values but will interpret some of the data for presentation.
        /// This means that data that was read from a bluetooth (de-)pairing data will be shown as such.
        /// </summary>
        G1TagContents TagForWriting { get; }
        
        /// <summary>
        /// CanWriteChanged must be raised whenever this value changes so bound buttons update.
        /// </summary>
        bool CanWrite { get; }

        event EventHandler<CanWriteEventArgs> CanWriteChanged;
    }

    /// <summary>
    /// One entry in the tag list; the Can members drive which buttons are enabled.
    /// </summary>
    public interface IG1TagSubViewModel : IHaveDisplayName, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// IsWriteableMessage tells whether this tag can be written, not just read.
        /// </summary>
        bool IsWriteableMessage { get; }
      
        /// <summary>
        /// Order of the entry in the tag list.
        /// </summary>
        int ListIndex { get; }

        /// <summary>
        /// The contents to write once RequestWrite has been handled.
        /// </summary>
        G1TagContents TagForWriting { get; }

        /// <summary>
        /// We want to change the states before displaying a tag for responsiveness issue.
        /// The view model can update its states even when not visible.
        /// </summary>
        void OnTagWriterStateChanged(G1TagWriterStateChanged.DeviceState state);

        /// <summary>
        /// CanReset, CanGoBack, CanAdd and CanEdit decide which commands are enabled.
        /// </summary>
        bool CanReset { get; }

        bool CanGoBack { get; }

        bool CanAdd { get; }

        bool CanWrite { get; }

        bool CanEdit { get; }

        /// <summary>
        /// Must be set to true if an Edit function is noticed.
        /// </summary>
        bool AllowsSave { get; }

        /// <summary>
        /// CanSave only matters when AllowsSave is true.
        /// </summary>
        bool CanSave { get; }

        /// <summary>
        /// For responsiveness it's best to call this method when a user hovers over the corresponding tag in a list.
        /// </summary>
        bool CanDisplayTag(G1TagContents contents, bool forceDisplay);

        /// <summary>
        /// Call only after CanDisplayTag returned true for the contents.
        /// </summary>
        void DisplayTag(G1TagContents contents);

        void Add();

        /// <summary>
        /// Returns true if the view went back to the first page without a scene change.
        /// </summary>
        bool Back();

        void Reset();

        void Save();

        void Edit();

        /// <summary>
        /// Sent if a viewmodel requests a write function for its associated tag.
        /// This is firt(and last) chance to fill the TagForWriting dictionary.
        /// </summary>
        event EventHandler<WriteRequestEventArgs> RequestWrite;
        
        /// <summary>
        /// Raised when the view model wants a tag read from the writer.
        /// </summary>
        event EventHandler<ReadRequestEventArgs> RequestRead;
    }

    /// <summary>
    /// Creates view model instances representing the supported tag types.
    /// </summary>
    public interface IG1TagsViewModelFactory
    {
        /// <summary>
        /// Each tag kind has a home, an edit and a details view model; isNew marks edits that
        /// create a record.
        /// </summary>
        IG1PersonnelTagViewModel CreatePersonnelTagHome(IG1PersonnelTagsViewModelParent parent);
        IG1PersonnelTagViewModel CreateEditPersonnel(PersonnelModel fromDb, bool isNew, IG1PersonnelTagsViewModelParent parent);
        IG1PersonnelTagViewModel CreatePersonnelDetails(PersonnelModel fromDb, IG1PersonnelTagsViewModelParent parent);

        IG1ResourceAssignmentTagViewModel CreateResourceAssignmentTagHome(IG1ResourceAssignmentTagsViewModelParent parent);
        IG1ResourceAssignmentTagViewModel CreateEditResourceAssignment(ResourceAssignmentModel fromDb, bool isNew, IG1ResourceAssignmentTagsViewModelParent parent);
        IG1ResourceAssignmentTagViewModel CreateResourceAssignmentDetails(ResourceAssignmentModel fromDb, IG1ResourceAssignmentTagsViewModelParent parent);

        /// <summary>
        /// The rename tag has only a home view model and no parent.
        /// </summary>
        IG1BluetoothNameTagViewModel CreateBluetoothRenameTagHome(G1RenameModel fromDb);

        /// <summary>
        /// An asset tag read in is shown by its own view model.
        /// </summary>
        IAssetTagViewModel CreateAssetViewModel(AssetTagModel fromTag);

        /// <summary>
        /// Config tags follow the home, edit and details pattern.
        /// </summary>
        IG1ConfigTagViewModel CreateConfigTagHome(IG1ConfigTagsViewModelParent parent);
        IG1ConfigTagViewModel CreateEditConfig(G1ConfigModel fromDb, bool isNew, IG1ConfigTagsViewModelParent parent);
        IG1ConfigTagViewModel CreateConfigDetails(G1ConfigModel fromDb, IG1ConfigTagsViewModelParent parent);

        /// <summary>
        /// Special tags write through the parent's WriteSpecialTag.
        /// </summary>
        IG1SpecialTagsViewModel CreateSpecialTagViewModel(IG1SpecialTagParent parent);

        IEraseTagViewModel CreateEraseTagViewModel(IEraseTagParentViewModel parent);

        /// <summary>
        /// Pairing and combo view models need a device locator and messenger to find audio devices.
        /// </summary>
        IBluetooothAudioPairingTagViewModel CreateBluetooothAudioPairingTagViewModel(IBluetooothAudioPairingParentTagViewModel parent, IBlockableDeviceLocatorFactory deviceLocatorFactory, IEventAggregator messenger);

        IComboTagViewModel CreateComboTagViewModel(IBluetooothAudioPairingParentTagViewModel parent, IBlockableDeviceLocatorFactory deviceLocatorFactory, IEventAggregator messenger);
      
        /// <summary>
        /// The copy workflow has three steps: read, write, then finished.
        /// </summary>
        ICopyTagViewModel CreateCopyTagViewModel(ICopyTagParentViewModel parent);

        /// <summary>
        /// Displayed when the tag writer is in the correct mode to write.
        /// </summary>
        ICopyTagViewModel CreateCopyTagWriteViewModel(ICopyTagParentViewModel parent);

        /// <summary>
        /// Displayed when the operation was successful.
        /// </summary>
        ICopyTagViewModel CreateCopyTagFinishedViewModel(ICopyTagParentViewModel parent);
    }
}
