/*
 * Acts as the asset tag sub-view of the tag writer screen. It decides which tag contents it can
 * show, maps accepted contents to a model and puts a content view model built by the factory in
 * ActiveItem. CanRead mirrors the writer state pushed by the parent. Reading is not done here:
 * ReadData raises RequestRead, and the parent performs the read and calls DisplayTag with the
 * result.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.Library;
using System;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag
{
    /// <summary>
    /// Each import gets a new instance, so each parent screen has its own sub-view.
    /// </summary>
    [Export(typeof(IAssetTagSubViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AssetTagsViewModel : ViewModelBase, IAssetTagSubViewModel, IHandle<CultureChangeMessage>
    {
        private readonly IServiceLocator _serviceLocator;
        private IEventAggregator _messenger;
        private bool _disposed;
        private bool _canRead;
        private IAssetTagContentViewModel _activeItem;
        private readonly IAssetTagsViewModelFactory _viewModelFactory;

        #region Events
        public event EventHandler<ReadRequestEventArgs> RequestRead
        {
            add => _requestReadHandler += value;
            remove => _requestReadHandler -= value;
        }
        /// <summary>
        /// Backing delegate for the explicit accessors; RequestARead invokes it.
        /// </summary>
        private EventHandler<ReadRequestEventArgs> _requestReadHandler;
        #endregion

        /// <summary>
        /// Makes concurrent DisplayTag calls map and replace ActiveItem one at a time.
        /// </summary>
        private readonly object _lockDisplayTag = new object();

        [ImportingConstructor]
        public AssetTagsViewModel(IAssetTagsViewModelFactory viewModelFactory, IServiceLocator serviceLocator, IEventAggregator messenger)
        {
            _serviceLocator = serviceLocator;

            _messenger = messenger;
            _messenger.Subscribe(this);
            _viewModelFactory = viewModelFactory;
        }

        ~AssetTagsViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            Dispose(false, _disposed);
        }

        /// <summary>
        /// Read from resources on each access, so notifying all properties after a culture change
        /// updates both.
        /// </summary>
        public string Header => Properties.Resources.AssetTagName;
        public string Name => Properties.Resources.AssetTagName;

        public IAssetTagContentViewModel ActiveItem
        {
            get => _activeItem;
            private set
            {
                _activeItem = value;
                NotifyOfPropertyChange(() => ActiveItem);
            }
        }

        public bool CanRead
        {
            get => _canRead;
            private set
            {
                _canRead = value;
                NotifyOfPropertyChange(() => CanRead);
            }
        }

        /// <summary>
        /// True only for an ASSET_TAG whose records include at least one ASSET_MSG. An ASSET_TAG
        /// with other records only gives false, so the parent shows its unknown-tag error.
        /// </summary>
        public bool CanDisplayTag(G1TagContents contents, bool forceDisplay)
        {
            return contents.tagType == G1TagContents.TagType.ASSET_TAG &&
                   contents.records.Any(t => t.messageType == G1TagRecord.MessageType.ASSET_MSG);
        }

        /// <summary>
        /// A null model and a mapping exception give the same error dialog, and in both cases
        /// ActiveItem keeps its previous content.
        /// </summary>
        public void DisplayTag(G1TagContents contents)
        {
            void ShowErrorMessage()
            {
                _serviceLocator.Resolve<ICoRoutineFactory>()
                    .ErrorDialog(Properties.Resources.G1ErrorDeserializingTag).Execute();
            }

            lock (_lockDisplayTag)
            {
                try
                {
                    var asset = AssetTagMapper.ToAssetTagModel(contents);
                    if (asset == null)
                    {
                        ShowErrorMessage();
                    }
                    else
                    {
                        ActiveItem = _viewModelFactory.CreateAssetViewModel(asset);
                    }
                }
                catch
                {
                    ShowErrorMessage();
                }
            }
        }

        public void ReadData()
        {
            // Only raises the event; the parent sends the request.
            RequestARead();
        }

        /// <summary>
        /// Reading is enabled only while a tag is on the writer, mirroring the parent's CanRead.
        /// </summary>
        public void OnTagWriterStateChanged(G1TagWriterStateChanged.DeviceState state)
        {
            CanRead = state == G1TagWriterStateChanged.DeviceState.TransponderFoundG1;
        }

        public void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);
            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                // An empty property name notifies every property, so all bound localized texts
                // refresh.
                NotifyOfPropertyChange(string.Empty);
            }
        }

        /// <summary>
        /// Runs only once and only when disposing, and only unsubscribes from the messenger; the
        /// base is always called.
        /// </summary>
        public override void Dispose(bool disposing, bool disposed)
        {
            if (disposed) return;
            if (disposing)
            {
                if (_messenger != null)
                {
                    _messenger.Unsubscribe(this);
                    _messenger = null;
                }

                _disposed = true;
            }
            base.Dispose(disposing, disposed);
        }

        private void RequestARead()
        {
            // Does nothing when no handler is attached; the event carries no callback.
            _requestReadHandler?.Invoke(this, new ReadRequestEventArgs(null));
        }
    }

    /// <summary>
    /// Carries an optional callback for contents that were read successfully.
    /// </summary>
    public class ReadRequestEventArgs : EventArgs
    {
        public Action<G1TagDataResponse> OnContentsReadSuccessfully { get; private set; }
        public ReadRequestEventArgs(Action<G1TagDataResponse> onContentsReadSuccessfully)
        {
            OnContentsReadSuccessfully = onContentsReadSuccessfully;
        }
    }
}
