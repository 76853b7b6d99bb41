/*
 * Read-only view model for one personnel record on a G1 personnel tag. Edit has the factory build
 * an edit view model with isNew false and asks the parent to switch to it. CanWrite is fixed at
 * true, so TagForWriting always maps the record through G1PersonnelMapper and CanWriteChanged is
 * never raised.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.PersonnelTags
{
    using System;
    using Elronex.Device.G1.TagWriter.Messages;
    using Elronex.AlphaControl.Domain.Mapper;
    using Elronex.AlphaControl.Domain.Models.G1TagModels;

    public class PersonnelTagDetailsViewModel : ViewModelBase, IG1PersonnelTagViewModel, IG1TagDetailsViewModel
    {
        private readonly IG1TagsViewModelFactory _viewModelFactory;

        public PersonnelModel Personnel { get; private set; }

        public PersonnelTagDetailsViewModel(PersonnelModel personnel,
            IG1TagsViewModelFactory viewModelFactory,
            IG1PersonnelTagsViewModelParent parent) 
        {
            _viewModelFactory = viewModelFactory;
            PersonnelMainViewModel = parent;
            Personnel = personnel;
        }

        public IG1PersonnelTagsViewModelParent PersonnelMainViewModel { get; private set; }

        public void Edit()
        {
            PersonnelMainViewModel.SwitchTo(_viewModelFactory.CreateEditPersonnel(Personnel, false, PersonnelMainViewModel));
        }

        public bool CanWrite => true;

        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        public G1TagContents TagForWriting
        {
            get 
            {
                if (CanWrite)
                    return G1PersonnelMapper.ToTagContents(Personnel);
                return null;
            }
        }
    }
}
