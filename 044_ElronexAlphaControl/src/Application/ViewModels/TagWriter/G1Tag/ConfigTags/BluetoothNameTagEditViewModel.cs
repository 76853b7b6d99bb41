/*
 * Edit view model for a G1 rename tag that turns the wrapped G1RenameModel's validation state into
 * a write permission. Setting Config hooks the model's PropertyChanged, so each HasErrors change
 * recomputes CanWrite. CanWrite raises CanWriteChanged only when its value flips. TagForWriting
 * maps the model to tag contents only while writing is allowed. The view model subscribes to the
 * event aggregator while active and unsubscribes when deactivated.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ConfigTags
{
    using System;
    using Caliburn.Micro;
    using Domain.Mapper;
    using Domain.Models.G1TagModels;
    using Elronex.Device.G1.TagWriter.Messages;

    public class BluetoothNameTagEditViewModel : ViewModelBase, IG1BluetoothNameTagViewModel, IG1TagDetailsViewModel
    {
        private readonly IEventAggregator _messenger;
        private G1RenameModel _config;
        private bool _canWrite;

        public G1RenameModel Config
        {
            get => _config;
            // The handler is attached before the first CanWrite is computed, so the initial value
            // comes from the model's current HasErrors and every later change is tracked.
            private set
            {
                _config = value;
                _config.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName.Equals("HasErrors"))
                    {
                        CanWrite = !Config.HasErrors;
                    }
                };
                CanWrite = !Config.HasErrors;
            }
        }

        public BluetoothNameTagEditViewModel(G1RenameModel config,
            IEventAggregator messenger)
        {
            _messenger = messenger;
            // A null config is replaced with a fresh G1RenameModel, because the Config setter
            // dereferences its value.
            config = config ?? new G1RenameModel();
            Config = config;
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            _messenger.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            _messenger.Unsubscribe(this);
        }

        public bool CanWrite
        {
            get => _canWrite;
            private set
            {
                if (_canWrite != value)
                {
                    _canWrite = value;
                    OnCanWriteChanged(_canWrite);
                }
            }
        }

        /// <summary>
        /// Always false: this view model offers no save action.
        /// </summary>
        public bool CanSave => false;

        public event EventHandler<CanWriteEventArgs> CanWriteChanged;
        private void OnCanWriteChanged(bool canWrite)
        {
            if (CanWriteChanged != null)
            {
                CanWriteChanged(this, new CanWriteEventArgs(canWrite));
            }
        }

        public G1TagContents TagForWriting
        {
            get 
            {
                if (CanWrite)
                    return Config.ToTagContents();
                return null;
            }
        }
    }
}
