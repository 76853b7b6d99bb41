/*
 * Handles personnel tags for the G1 tag writer with a home, details and edit child view. Each
 * toolbar command acts only when the active child has the matching type and does nothing
 * otherwise. A read tag is accepted when its type is Personnel and it holds a Personnel record.
 * DisplayTag then converts it, resets the children to the home view and activates a details view
 * for it.
 */
using System.ComponentModel.Composition;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.PersonnelTags;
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
    public class G1PersonnelTagsViewModel : G1TagViewModelBase<IG1PersonnelTagViewModel>, IG1PersonnelTagsViewModelParent
    {
        [ImportingConstructor]
        public G1PersonnelTagsViewModel(IG1TagsViewModelFactory viewModelFactory, IEventAggregator messenger) : base(viewModelFactory, messenger)
        {
            StateForWriting = G1TagWriterStateChanged.DeviceState.TransponderFoundG1;
            ListIndex = 0;
        }

        protected override IG1PersonnelTagViewModel CreateInitialView()
        {
            return ViewModelFactory.CreatePersonnelTagHome(this);
        }

        public override string Header { get { return Resources.G1TagPersonnelTagName; } }
        public override string Name { get { return Resources.G1TagPersonnelTagName; } }

        public override bool CanAdd
        {
            get { return (ActiveItem is PersonnelTagHomeViewModel); }
        }

        public override bool CanReset
        {
            get { return (ActiveItem is PersonnelTagEditViewModel); }
        }

        public override bool CanSave 
        { 
            get 
            {
                var active = ActiveItem as PersonnelTagEditViewModel;
                // Only the edit view's CanWrite gates saving; unlike the configuration view, the
                // edit view's own CanSave is not consulted.
                return active != null && active.CanWrite;
            }
        }

        public override bool CanEdit
        {
            get { return (ActiveItem is PersonnelTagDetailsViewModel); }
        }

        public override bool AllowsSave { get { return ActiveItem is PersonnelTagEditViewModel; } }

        public override void Reset()
        {
            var active = ActiveItem as PersonnelTagEditViewModel;

            if (active != null)
            {
                active.ResetToDefaults();
            }
        }

        public override void Add()
        {
            var active = ActiveItem as PersonnelTagHomeViewModel;

            if (active != null)
            {
                active.CreateNew();
            }
        }

        public override void Save()
        {
            var active = ActiveItem as PersonnelTagEditViewModel;

            if (active != null)
            {
                active.Save();
            }
        }

        public override void Edit()
        {
            var active = ActiveItem as PersonnelTagDetailsViewModel;

            if (active != null)
            {
                active.Edit();
            }
        }

        /// <summary>
        /// forceDisplay is not used; the decision rests only on the tag type and its records.
        /// </summary>
        public override bool CanDisplayTag(G1TagContents contents, bool forceDisplay)
        {
            if (contents.tagType == G1TagContents.TagType.Personnel)
            {
                // List.Exists returns false for an empty list, so a Personnel-typed tag with no
                // Personnel record is refused.
                return (contents.records.Exists(t => t.messageType == G1TagRecord.MessageType.Personnel));
            }

            return false;
        }

        public override void DisplayTag(G1TagContents contents)
        {
            try
            {
                // Conversion comes before the child list changes, so a tag that fails to convert
                // leaves the current views in place.
                var personnel = G1ProtosTransforms.TagContentsToPersonnel(contents);

                // Keeps only the first child, treated as the home view, so [home, details] becomes
                // [home]. An empty list gets a new home view, and a single child is kept.
                if (Items.Count > 1)
                {
                    var home = Items[0];
                    Items.Clear();
                    Items.Add(home);
                }
                else if (Items.Count == 0)
                {
                    Items.Add(ViewModelFactory.CreatePersonnelTagHome(this));
                }
                // The converted personnel data is mapped to a model, wrapped in a details view and
                // activated.
                ActivateItem(ViewModelFactory.CreatePersonnelDetails(G1PersonnelMapper.ToPersonnelModel(personnel), this));
            }
            catch
            {
                // Any failure in conversion, mapping or view creation is reported as a
                // deserialization error via a coroutine and is not rethrown.
                Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.G1ErrorDeserializingTag).GetEnumerator());
            }
        }
    }
}
