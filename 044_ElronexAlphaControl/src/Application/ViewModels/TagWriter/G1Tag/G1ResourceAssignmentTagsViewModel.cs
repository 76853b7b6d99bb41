/*
 * Handles resource-assignment tags for the G1 tag writer, using a home, details and edit child
 * view in turn. The toolbar commands act only when the active child is of the matching type and
 * are no-ops otherwise. A read tag is accepted by its type and a RESOURCE_ASSIGNMENT_MSG record.
 * DisplayTag then converts it, trims the children back to the home view and activates a details
 * view built from the mapped model.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ResourceAssignmentTags;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Properties;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.Library;
using ELRONEX.PersonnelTag;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    [Export(typeof(IG1TagSubViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class G1ResourceAssignmentTagsViewModel : G1TagViewModelBase<IG1ResourceAssignmentTagViewModel>, IG1ResourceAssignmentTagsViewModelParent
    {
        [ImportingConstructor]
        public G1ResourceAssignmentTagsViewModel(IG1TagsViewModelFactory viewModelFactory, IEventAggregator messenger) : base(viewModelFactory, messenger)
        {
            StateForWriting = G1TagWriterStateChanged.DeviceState.TransponderFoundG1;
            ListIndex = 1;
        }

        protected override IG1ResourceAssignmentTagViewModel CreateInitialView()
        {
            return ViewModelFactory.CreateResourceAssignmentTagHome(this);
        }

        public override string Header { get { return Resources.G1TagResourceTagName; } }
        public override string Name { get { return Resources.G1TagResourceTagName; } }

        public override bool CanAdd
        {
            get { return (ActiveItem is ResourceAssignmentTagHomeViewModel); }
        }

        public override bool CanReset
        {
            get { return ActiveItem is ResourceAssignmentTagEditViewModel; }
        }

        public override bool CanSave 
        {
            get 
            { 
                var active = ActiveItem as ResourceAssignmentTagEditViewModel;
                // Saving depends only on the edit view's CanWrite.
                return active != null && active.CanWrite;
            }
        }

        public override bool CanEdit
        {
            get { return (ActiveItem is ResourceAssignmentTagDetailsViewModel); }
        }

        public override bool AllowsSave { get { return ActiveItem is ResourceAssignmentTagEditViewModel; } }

        public override void Reset()
        {
            var active = ActiveItem as ResourceAssignmentTagEditViewModel;

            if (active != null)
            {
                active.ResetToDefaults();
            }
        }

        public override void Add()
        {
            var active = ActiveItem as ResourceAssignmentTagHomeViewModel;

            if (active != null)
            {
                active.CreateNew();
            }
        }

        public override void Save()
        {
            var active = ActiveItem as ResourceAssignmentTagEditViewModel;

            if (active != null)
            {
                active.Save();
            }
        }

        public override void Edit()
        {
            var active = ActiveItem as ResourceAssignmentTagDetailsViewModel;

            if (active != null)
            {
                active.Edit();
            }
        }

        /// <summary>
        /// forceDisplay is not used here; the type and record checks alone decide.
        /// </summary>
        public override bool CanDisplayTag(G1TagContents contents, bool forceDisplay)
        {
            if (contents.tagType == G1TagContents.TagType.ResourceAssignment)
            {
                // Enumerable.Any is false on an empty record list, so a tag of the right type
                // without a RESOURCE_ASSIGNMENT_MSG record is refused.
                return (contents.records.Any(t => t.messageType == G1TagRecord.MessageType.RESOURCE_ASSIGNMENT_MSG));
            }

            return false;
        }

        public override void DisplayTag(G1TagContents contents)
        {
            try
            {
                // Converted before the children are touched, so a bad tag leaves the current views
                // unchanged.
                var assignment = G1ProtosTransforms.TagContentsToResourceAssignment(contents);

                // Keeps only the first child, treated as the home view, so [home, details, edit]
                // becomes [home]. An empty list gets a new home view, and a single child is kept.
                if (Items.Count > 1)
                {
                    var home = Items[0];
                    Items.Clear();
                    Items.Add(home);
                }
                else if (Items.Count == 0)
                {
                    Items.Add(ViewModelFactory.CreateResourceAssignmentTagHome(this));
                }
                // The model comes from G1PersonnelMapper, the same mapper the personnel view uses.
                ActivateItem(ViewModelFactory.CreateResourceAssignmentDetails(G1PersonnelMapper.ToResourceAssignmentModel(assignment), this));
            }
            catch
            {
                // Any exception in the block is turned into the deserialization error message and
                // not rethrown.
                Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.G1ErrorDeserializingTag).GetEnumerator());
            }
        }
    }
}
