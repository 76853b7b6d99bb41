/*
 * Abstract base for the personnel tag editors that sit under a parent view model. It keeps the
 * latest transponder reported by the tag writer and lets subclasses check whether a supported tag
 * is attached. Derived classes supply the header, save, reset and write request. Changes to
 * CanWrite reach listeners through CanWriteChanged.
 */
using System;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.Device.SLS.TagWriter.Messages;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.PersonnelTags
{
    public abstract class PersonnelTagViewModelBase : ViewModelBase, IM1PersonnelTagViewModel
    {
        #region fields
        private bool _canWrite;
        protected ITransponderInfo _transponderInfo;
        #endregion fields
        #region properties

        public IPersonnelTagParentViewModel PersonnelMainViewModel { get; private set; }

        #region IM1PersonnelTagViewModel Member

        /// <summary>
        /// This is false when no parent was given.
        /// </summary>
        public bool IsTeamNameSupported { get { return PersonnelMainViewModel?.IsTeamNameSupported ?? false; } }

        /// <summary>
        /// gets/sets the CanWriteTag property and raises events in proper way when changed
        /// </summary>
        public bool CanWrite
        {
            get { return _canWrite; }
            protected set
            {
                // Only a real change raises CanWriteChanged, so setting the same value twice
                // notifies only once.
                if (_canWrite != value)
                {
                    _canWrite = value;
                    OnCanWriteChanged(_canWrite);
                }
            }
        }
        #endregion

        #endregion properties

        #region constructors

        protected PersonnelTagViewModelBase(IPersonnelTagParentViewModel parent)
        {
            PersonnelMainViewModel = parent;
        }

        #endregion constructors

        #region methods

        #region IM1PersonnelTagViewModel Member

        public abstract bool CanResetToDefaults { get; }

        public abstract bool CanCreateNew { get; }

        public abstract bool CanSave { get; }

        public abstract string Header { get; }

        public abstract void CreateNew();

        public abstract void ResetToDefaults();

        public abstract void Save();

        /// <summary>
        /// Overrides should call this base method so that IsSupportedTagAttached sees the new
        /// transponder. A null argument means no tag is present.
        /// </summary>
        public virtual void OnTagWriterStateChanged(ITransponderInfo transponderInfo)
        {
            _transponderInfo = transponderInfo;
        }

        public abstract M1TagConfigurationWriteRequest TagForWriting { get; }

        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        #endregion

        protected bool IsSupportedTagAttached
        {
            // This is true only for a CodeSl2 transponder. No tag, or a tag of any other type,
            // counts as unsupported.
            get { return null != _transponderInfo &&
                         Tag.MultiIsoInterface.Tag.TransponderType.CodeSl2 == _transponderInfo.TransponderType; }
        }

        private void OnCanWriteChanged(bool canWrite)
        {
            // Nothing is raised when no handler is subscribed.
            if (null != this.CanWriteChanged)
            {
                this.CanWriteChanged(this, new CanWriteEventArgs(canWrite));
            }
        }

        #endregion methods
    }
}
