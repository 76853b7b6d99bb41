/*
 * Read-only detail view of one resource assignment. It always allows writing, turns the assignment
 * into tag contents on demand, and hands off to an edit view model through the parent when the
 * user edits.
 */
using System;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.Device.G1.TagWriter.Messages;
using Caliburn.Micro;
using Elronex.AlphaControl.Domain.Mapper;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ResourceAssignmentTags
{
    public class ResourceAssignmentTagDetailsViewModel : ViewModelBase, IG1ResourceAssignmentTagViewModel
    {
        private readonly Domain.Models.G1TagModels.ResourceAssignmentModel _assignment;
        private readonly IG1TagsViewModelFactory _viewModelFactory;

        public ResourceAssignmentModel Assignment
        {
            get { return _assignment; }
        }

        public ResourceAssignmentTagDetailsViewModel(ResourceAssignmentModel assignment, IG1TagsViewModelFactory viewModelFactory, IG1ResourceAssignmentTagsViewModelParent parent)
        {
            _viewModelFactory = viewModelFactory;
            ResourceAssignmentMainViewModel = parent;
            _assignment = assignment;
        }

        public IG1ResourceAssignmentTagsViewModelParent ResourceAssignmentMainViewModel { get; private set; }

        public void Edit()
        {
            // Builds the edit view for the same assignment with isNew false and makes it the
            // parent's active view.
            ResourceAssignmentMainViewModel.SwitchTo(_viewModelFactory.CreateEditResourceAssignment(Assignment, false, ResourceAssignmentMainViewModel));
        }

        public bool CanWrite
        {
            get { return true; }
        }

        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        public G1TagContents TagForWriting
        {
            // CanWrite is always true, so each read of this property maps Assignment afresh.
            get { return (CanWrite) ? G1PersonnelMapper.ToTagContents(Assignment) : null; }
        }
    }
}
