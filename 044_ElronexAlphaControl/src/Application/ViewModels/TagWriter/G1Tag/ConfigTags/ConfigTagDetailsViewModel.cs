/*
 * Read-only view model for a G1 config tag: it holds a G1ConfigModel and lets the user move to the
 * edit view through the parent. Writing is always allowed, so TagForWriting always maps Config to
 * tag contents and CanWriteChanged is never raised.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ConfigTags
{
    using Elronex.AlphaControl.Domain.Mapper;
    using Elronex.AlphaControl.Domain.Models.G1TagModels;
    using System;

    public class ConfigTagDetailsViewModel : ViewModelBase, IG1ConfigTagViewModel, IG1TagDetailsViewModel
    {
        private readonly IG1TagsViewModelFactory _viewModelFactory;

        public G1ConfigModel Config { get; private set; }

        public ConfigTagDetailsViewModel(
            G1ConfigModel config, 
            IG1TagsViewModelFactory viewModelFactory, 
            IG1ConfigTagsViewModelParent parent)
        {
            _viewModelFactory = viewModelFactory;
            ConfigParentViewModel = parent;
            Config = config;
        }

        public IG1ConfigTagsViewModelParent ConfigParentViewModel { get; private set; }

        public void Edit()
        {
            // Asks the factory for an edit view model with isNew false and the same parent, then
            // has the parent switch to it.
            ConfigParentViewModel.SwitchTo(_viewModelFactory.CreateEditConfig(Config, false, ConfigParentViewModel));
        }

        public bool CanWrite => true;

        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        public Elronex.Device.G1.TagWriter.Messages.G1TagContents TagForWriting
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
