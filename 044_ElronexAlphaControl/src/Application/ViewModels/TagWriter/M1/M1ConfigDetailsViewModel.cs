/*
 * Shows one M1 config model read-only and hands it on for editing. Edit asks the parent to switch
 * to an edit view model that the factory builds from the same Config with isNew set to false.
 * Save, CreateNew and ResetToDefaults throw NotSupportedException. The toolbar flags are fixed:
 * write and edit are on, and add, reset and save are off, so the parent never routes those actions
 * here.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    using System;
    using Elronex.AlphaControl.Domain.Models;

    public class M1ConfigDetailsViewModel : ViewModelBase, IM1ConfigViewModel, IM1ConfigDetailsViewModel
    {
        private readonly IM1ConfigViewModelFactory _viewModelFactory;

        public M1ConfigModel Config { get; private set; }

        public M1ConfigDetailsViewModel(M1ConfigModel config, IM1ConfigViewModelFactory viewModelFactory, IM1ConfigViewModelParent parent)
        {
            _viewModelFactory = viewModelFactory;
            ConfigParentViewModel = parent;
            Config = config;
        }

        #region Properties/IConfigViewModel Members

        public IM1ConfigViewModelParent ConfigParentViewModel { get; private set; }

        /// <summary>
        /// Edit view, setup for editable view.
        /// </summary>
        public void Edit()
        {
            // The edit view model receives this Config reference and keeps it as its original, so
            // a successful save there runs M1ConfigMapper.Copy against this same object.
            ConfigParentViewModel.SwitchTo(_viewModelFactory.CreateEditConfig(Config, false, ConfigParentViewModel));
        }
        public void CreateNew()
        {
            throw new NotSupportedException();
        }
        public void Save()
        {
            throw new NotSupportedException();
        }
        public void ResetToDefaults()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region ViewModel Toolbar Properties

        /// <summary>
        /// These flags are constants, so the parent's CanWrite, CanEdit and CanSave reads stay the
        /// same for as long as this view is active.
        /// </summary>
        public bool CanWrite { get { return true; } }
        public bool CanAdd { get { return false; } }
        public bool CanEdit { get { return true; } }
        public bool CanReset { get { return false; } }
        public bool CanSave { get { return false; } }
        
        /// <summary>
        /// Event to notify parent view model that canwrite has changed.
        /// </summary>
        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        #endregion ViewModel Toolbar Properties
    }
}
