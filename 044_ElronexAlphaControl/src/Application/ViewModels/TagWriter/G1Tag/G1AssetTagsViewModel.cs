/*
 * Tab view model that shows asset tags read from a G1 transponder and offers no editing, since
 * add, edit, save and reset are disabled and empty. CanDisplayTag accepts contents of the asset
 * tag type that carry at least one asset record. DisplayTag maps those contents to a model and
 * swaps in a child view model built by the factory. The read guard follows tag writer state
 * changes and enables ReadData only while a G1 transponder is found. ReadData passes the request
 * to the base class.
 */
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.AlphaControl.Properties;
using Elronex.Device.G1.TagWriter.Messages;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    [Export(typeof(IG1TagSubViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class G1AssetTagsViewModel : G1TagViewModelBase<IAssetTagViewModel>
    {
        private bool _canRead;

        [ImportingConstructor]
        public G1AssetTagsViewModel(IG1TagsViewModelFactory viewModelFactory, IEventAggregator messenger) : base(viewModelFactory, messenger)
        {
            StateForWriting = G1TagWriterStateChanged.DeviceState.TransponderFoundG1;
            ListIndex = 4;
        }

        /// <summary>
        /// No child exists until a tag is displayed.
        /// </summary>
        protected override IAssetTagViewModel CreateInitialView()
        {
            return null;
        }
        
        public override string Header { get { return Resources.AssetTagName; } }
        public override string Name { get { return Resources.AssetTagName; } }

        public override bool CanAdd { get { return false; } }
        public override bool CanReset { get { return false; } }
        public override bool CanSave { get { return false; } }
        public override bool CanEdit { get { return false; } }
        public override bool AllowsSave { get { return false; } }
        public override void Reset()
        {
        }

        /// <summary>
        /// Caliburn.Micro guard for ReadData; it is set only from OnTagWriterStateChanged.
        /// </summary>
        public bool CanRead
        {
            get { return _canRead; }
            set
            {
                _canRead = value;
                NotifyOfPropertyChange(() => CanRead);
            }
        }

        public override void Add()
        {
        }

        public override void Save()
        {
        }

        public override void Edit()
        {
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            // Closes the current child so it is not left active under a deactivated parent.
            if (ActiveItem != null)
            {
                DeactivateItem(ActiveItem, true);
            }
        }

        public override bool CanDisplayTag(G1TagContents contents, bool forceDisplay)
        {
            // Both conditions must hold, so a tag typed as an asset tag that has no asset record
            // is rejected.
            return ((contents.tagType == G1TagContents.TagType.ASSET_TAG) &&
                    (contents.records.Any(t => t.messageType == G1TagRecord.MessageType.ASSET_MSG)));
        }

        public override void DisplayTag(G1TagContents contents)
        {
            DisplayTag(contents, 0);
        }

        public void DisplayTag(G1TagContents contents, int availableSize)
        {
            // Locking on the instance serializes concurrent display calls so that swapping
            // children does not interleave.
            lock (this)
            {
                try
                {
                    var assetTag = G1AssetMapper.ToConfigModel(contents);

                    // The previous child is closed even when mapping returned null, which leaves
                    // the tab empty.
                    if (ActiveItem != null)
                    {
                        DeactivateItem(ActiveItem, true);
                    }

                    if (null != assetTag)
                    {
                        ActivateItem(ViewModelFactory.CreateAssetViewModel(assetTag));
                    }
                }
                catch
                {
                    // Any mapping or activation failure shows a deserialization error message
                    // through a coroutine instead of propagating.
                    Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.G1ErrorDeserializingTag).GetEnumerator());
                }
            }
        }

        public override void OnTagWriterStateChanged(G1TagWriterStateChanged.DeviceState state)
        {
            base.OnTagWriterStateChanged(state);

            this.CanRead = state == G1TagWriterStateChanged.DeviceState.TransponderFoundG1;
        }

        public void ReadData()
        {
            this.RequestARead();
        }
    }
}
