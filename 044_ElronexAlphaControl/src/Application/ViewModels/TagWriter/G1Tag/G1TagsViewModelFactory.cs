/*
 * Builds a new view model for each G1 tag-writer page: personnel, resource assignment, config,
 * Bluetooth rename, asset, special, erase, Bluetooth audio pairing, combo and copy tags. MEF
 * exports it as IG1TagsViewModelFactory and shares one instance per container, so every consumer
 * resolved there gets the same factory and the same event aggregator. Home and details view models
 * are handed the factory itself, which gives them access to its other creation methods. Edit view
 * models get the event aggregator instead. Each call constructs a fresh view model; nothing is
 * cached or reused between calls.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.BluetooothAudioPairingTag;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ComboTag;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ConfigTags;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.CopyTag;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.EraseTag;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.PersonnelTags;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ResourceAssignmentTags;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.SpecialTags;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.Messages;
using Elronex.AlphaControl.Domain.Models.G1TagModels;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    /// <summary>
    /// With the shared creation policy the container hands out a single instance, which is fine
    /// because the factory keeps no per-page state, only the aggregator.
    /// </summary>
    [Export(typeof(IG1TagsViewModelFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class G1TagsViewModelFactory : IG1TagsViewModelFactory
    {
        /// <summary>
        /// The event aggregator injected by MEF, passed to every edit view model and to the
        /// Bluetooth rename view model.
        /// </summary>
        private readonly IEventAggregator _messenger;

        /// <summary>
        /// ImportingConstructor makes MEF use this constructor and supply the IEventAggregator from
        /// the container.
        /// </summary>
        [ImportingConstructor]
        public G1TagsViewModelFactory(IEventAggregator messenger)
        {
            _messenger = messenger;
        }

        #region Personnel Tag
        public IG1PersonnelTagViewModel CreatePersonnelTagHome(IG1PersonnelTagsViewModelParent parent)
        {
            return new PersonnelTagHomeViewModel(this, parent);
        }

        /// <summary>
        /// fromDb and isNew go to the edit view model unchanged, together with the shared
        /// aggregator and the parent; the factory itself is not passed here.
        /// </summary>
        public IG1PersonnelTagViewModel CreateEditPersonnel(PersonnelModel fromDb, bool isNew, IG1PersonnelTagsViewModelParent parent)
        {
            return new PersonnelTagEditViewModel(fromDb, isNew, _messenger, parent);
        }

        public IG1PersonnelTagViewModel CreatePersonnelDetails(PersonnelModel fromDb, IG1PersonnelTagsViewModelParent parent)
        {
            return new PersonnelTagDetailsViewModel(fromDb, this, parent);
        }
        #endregion

        #region Resource Assignment Tag
        public IG1ResourceAssignmentTagViewModel CreateResourceAssignmentTagHome(IG1ResourceAssignmentTagsViewModelParent parent)
        {
            return new ResourceAssignmentTagHomeViewModel(this, parent);
        }

        public IG1ResourceAssignmentTagViewModel CreateEditResourceAssignment(ResourceAssignmentModel fromDb, bool isNew, IG1ResourceAssignmentTagsViewModelParent parent)
        {
            return new ResourceAssignmentTagEditViewModel(fromDb, isNew, _messenger, parent);
        }

        public IG1ResourceAssignmentTagViewModel CreateResourceAssignmentDetails(ResourceAssignmentModel fromDb, IG1ResourceAssignmentTagsViewModelParent parent)
        {
            return new ResourceAssignmentTagDetailsViewModel(fromDb, this, parent);
        }
        #endregion

        #region Tag Writer Pages
        #region Config
        public IG1BluetoothNameTagViewModel CreateBluetoothRenameTagHome(G1RenameModel fromDb)
        {
            return new BluetoothNameTagEditViewModel(fromDb, _messenger);
        }

        /// <summary>
        /// Unlike the other creators, the asset view model gets only the model read from the tag,
        /// with no parent, factory or aggregator.
        /// </summary>
        public IAssetTagViewModel CreateAssetViewModel(AssetTagModel fromTag)
        {
            return new AssetTags.AssetTagViewModel(fromTag);
        }

        public IG1ConfigTagViewModel CreateConfigTagHome(IG1ConfigTagsViewModelParent parent)
        {
            return new ConfigTagHomeViewModel(this, parent);
        }

        public IG1ConfigTagViewModel CreateEditConfig(G1ConfigModel fromDb, bool isNew, IG1ConfigTagsViewModelParent parent)
        {
            return new ConfigTagEditViewModel(fromDb, isNew, _messenger, parent);
        }

        public IG1ConfigTagViewModel CreateConfigDetails(G1ConfigModel fromDb, IG1ConfigTagsViewModelParent parent)
        {
            return new ConfigTagDetailsViewModel(fromDb, this, parent);
        }
        #endregion Config

        #region Special

        /// <summary>
        /// Only the parent is passed, so the special-tags view model is not handed this factory or
        /// the aggregator.
        /// </summary>
        public IG1SpecialTagsViewModel CreateSpecialTagViewModel(IG1SpecialTagParent parent)
        {
            return new G1SpecialTagsDetailsViewModel(parent);
        }

        #endregion Special
        #endregion

        #region Erase Tag
        public IEraseTagViewModel CreateEraseTagViewModel(IEraseTagParentViewModel parent)
        {
            return new EraseTagViewModel(parent);
        }
        #endregion

        #region Bluetooth Tag
        /// <summary>
        /// The device locator factory and messenger come in as arguments rather than from
        /// _messenger, so the caller decides which aggregator the pairing view model talks to.
        /// </summary>
        public IBluetooothAudioPairingTagViewModel CreateBluetooothAudioPairingTagViewModel(
            IBluetooothAudioPairingParentTagViewModel parent,
            IBlockableDeviceLocatorFactory deviceLocatorFactory,
            IEventAggregator messenger)
        {
            return new BluetooothAudioPairingTagHomeViewModel(parent, deviceLocatorFactory, messenger);
        }
        #endregion

        #region Combo Tag
        /// <summary>
        /// The combo tag takes the same parent type and the same three arguments as the Bluetooth
        /// audio pairing creator, again using the caller's messenger.
        /// </summary>
        public IComboTagViewModel CreateComboTagViewModel(
            IBluetooothAudioPairingParentTagViewModel parent,
            IBlockableDeviceLocatorFactory deviceLocatorFactory,
            IEventAggregator messenger)
        {
            return new ComboTagHomeViewModel(parent, deviceLocatorFactory, messenger);
        }
        #endregion

        #region Copy Tag
        /// <summary>
        /// The copy tag is split into home, write and finished view models, each built from the
        /// same parent alone.
        /// </summary>
        public ICopyTagViewModel CreateCopyTagViewModel(
            ICopyTagParentViewModel parent)
        {
            return new CopyTagHomeViewModel(parent);
        }
        public ICopyTagViewModel CreateCopyTagWriteViewModel(
            ICopyTagParentViewModel parent)
        {
            return new CopyTagWriteViewModel(parent);
        }
        public ICopyTagViewModel CreateCopyTagFinishedViewModel(
            ICopyTagParentViewModel parent)
        {
            return new CopyTagFinishedViewModel(parent);
        }
        #endregion Copy Tag
    }
}
