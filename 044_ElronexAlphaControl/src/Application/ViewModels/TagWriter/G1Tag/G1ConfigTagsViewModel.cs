/*
 * Handles system-configuration tags for the G1 tag writer. It decides whether a read tag belongs
 * here and shows it through a home view and a details view. It also routes the toolbar commands to
 * whichever child view is active. Each command pair (CanAdd/Add, CanEdit/Edit, CanSave/Save,
 * CanReset/Reset) tests the active child's concrete type, so a command acts only while the
 * matching home, details or edit view is active and otherwise does nothing.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ConfigTags;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.AlphaControl.Properties;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.Library;
using ELRONEX.Scba.G1;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    [Export(typeof(IG1TagSubViewModel))]
    [Export(typeof(IG1ConfigViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class G1ConfigTagsViewModel : G1TagViewModelBase<IG1ConfigTagViewModel>, IG1ConfigTagsViewModelParent, IG1ConfigViewModel
    {
        [ImportingConstructor]
        public G1ConfigTagsViewModel(IG1TagsViewModelFactory viewModelFactory, IEventAggregator messenger) : base(viewModelFactory, messenger)
        {
            StateForWriting = G1TagWriterStateChanged.DeviceState.TransponderFoundG1;
            ListIndex = 2;
        }

        /// <summary>
        /// DisplayTag treats Items[0] as the home view and rebuilds it with this same factory call
        /// when Items is empty.
        /// </summary>
        protected override IG1ConfigTagViewModel CreateInitialView()
        {
            return ViewModelFactory.CreateConfigTagHome(this);
        }

        public override string Header { get { return Resources.G1ConfigName; } }
        public override string Name { get { return Resources.G1ConfigName; } }

        public override bool CanAdd 
        {
            get { return (ActiveItem is ConfigTagHomeViewModel); }
        }

        public override void Add()
        {
            var active = ActiveItem as ConfigTagHomeViewModel;

            if (active != null)
            {
                active.CreateNew();
            }
        }

        public override bool AllowsSave { get { return ActiveItem is ConfigTagEditViewModel; } }

        public override bool CanSave 
        { 
            get 
            {
                var active = ActiveItem as ConfigTagEditViewModel;

                // Saving needs the edit view to report both its own CanSave and CanWrite; the
                // personnel and resource-assignment views check CanWrite alone.
                return active != null && active.CanSave && active.CanWrite;
            } 
        }

        public override void Save()
        {
            var active = ActiveItem as ConfigTagEditViewModel;

            if (active != null)
            {
                active.Save();
            }
        }

        public override bool CanEdit
        {
            get { return (ActiveItem is ConfigTagDetailsViewModel); }
        }

        public override void Edit()
        {
            var active = ActiveItem as ConfigTagDetailsViewModel;

            if (active != null)
            {
                active.Edit();
            }
        }

        public override bool CanReset
        {
            get { return ActiveItem is ConfigTagEditViewModel; }
        }

        public override void Reset()
        {
            var active = ActiveItem as ConfigTagEditViewModel;

            if (active != null)
            {
                active.ResetToDefaults();
            }
        }

        /// <summary>
        /// True when any of the four optional fields is present, and such tags are refused below
        /// unless display is forced. G1SpecialTagsViewModel accepts only the first three, so a tag
        /// whose only extra field is the Bluetooth name appears only through forceDisplay.
        /// </summary>
        private bool HasSpecialData(SystemConfiguration config)
        {
            return config.HasTrainingMode || config.HasUserDataState || config.HasOverhaulAlarmAck ||
                   config.HasBluetoothName;
        }

        public override bool CanDisplayTag(G1TagContents contents, bool forceDisplay)
        {
            if (contents.tagType == G1TagContents.TagType.SystemConfiguration)
            {
                // The tag must be of SystemConfiguration type and hold at least one
                // CONFIGURATION_MSG record before it is deserialized at all; an empty record list
                // is refused.
                if (contents.records.Any(t => t.messageType == G1TagRecord.MessageType.CONFIGURATION_MSG))
                {
                    var config = G1ProtosTransforms.TagContentsToG1SystemConfiguration(contents);

                    if (!forceDisplay && HasSpecialData(config))
                    {
                        return false;
                    }
                    return true;
                }
            }

            return false;
        }

        public override void DisplayTag(G1TagContents contents)
        {
            try
            {
                // Converting first means a tag that cannot be read fails before the child list is
                // touched.
                var config = G1ProtosTransforms.TagContentsToG1SystemConfiguration(contents);

                // Trims the children back to the first one, so [home, details, edit] becomes
                // [home]. An empty list gets a fresh home view, and a list with exactly one child
                // is left as it is.
                if (Items.Count > 1)
                {
                    var home = Items[0];
                    Items.Clear();
                    Items.Add(home);
                }
                else if (Items.Count == 0)
                {
                    Items.Add(ViewModelFactory.CreateConfigTagHome(this));
                }
                // The new details view is built from the mapped model and activated on top of the
                // home view.
                ActivateItem(ViewModelFactory.CreateConfigDetails(G1ConfigMapper.ToConfigModel(config), this));
            }
            catch
            {
                // Any exception in the try block, whether from conversion, mapping, the factory or
                // activation, ends here and is reported as the same deserialization error through
                // a coroutine instead of propagating.
                Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.G1ErrorDeserializingTag).GetEnumerator());
            }
        }
    }
}
