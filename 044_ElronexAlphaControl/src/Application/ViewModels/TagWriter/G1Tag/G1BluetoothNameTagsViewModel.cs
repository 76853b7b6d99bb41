/*
 * Shows the Bluetooth-name tab of the G1 tag writer. It accepts only configuration tags that hold
 * a configuration record, converts them to a system configuration, and shows the result in a
 * rename view built by the factory. Add, save, edit and reset are all reported as unavailable, and
 * their handlers are empty.
 */
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ConfigTags;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.Device.G1.TagWriter.Messages;
using ELRONEX.Scba.G1;
using System.ComponentModel.Composition;
using System.Linq;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    [Export(typeof(IG1TagSubViewModel))]
    [Export(typeof(IG1BluetoothNameViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class G1BluetoothNameTagsViewModel : G1TagViewModelBase<IG1BluetoothNameTagViewModel>, IG1BluetoothNameViewModel
    {
        [ImportingConstructor]
        public G1BluetoothNameTagsViewModel(IG1TagsViewModelFactory viewModelFactory, IEventAggregator messenger)
            : base(viewModelFactory, messenger)
        {
            StateForWriting = G1TagWriterStateChanged.DeviceState.TransponderFoundG1;
            // ListIndex 3 sets this tab's position among the G1 tag tabs; the other tabs here use
            // 6, 7 and 9.
            ListIndex = 3;
        }

        protected override IG1BluetoothNameTagViewModel CreateInitialView()
        {
            // Passing null creates the rename view with no tag data. DisplayTag later replaces it
            // with a view built from the mapped configuration of a tag.
            return ViewModelFactory.CreateBluetoothRenameTagHome(null);
            
        }

        #region Properties


        public override string Header => Properties.Resources.BluetoothNameLabel;
        public override string Name => Properties.Resources.BluetoothNameLabel;

        // All CanAdd(), CanSave(), CanEdit(), AllowsSave() and CanReset() methods are redefined here to hide   editing buttons since Bluetooth pair name tag has no Add and Edit dialog boxes.
        #region CRUD

        public override bool CanAdd => false;
        public override void Add(){}
        public override bool AllowsSave => false;
        public override bool CanSave => false;
        public override void Save(){}
        public override bool CanEdit => false;
        public override void Edit(){}
        public override bool CanReset => false;
        public override void Reset(){}

        #endregion

        #endregion

        /// <summary>
        /// Returns true only for a configuration tag that has at least one configuration record.
        /// Then forceDisplay true shows the tag as is; otherwise the configuration must have a
        /// Bluetooth name. Example: a configuration tag with a configuration record but no
        /// Bluetooth name gives false, or true when forced. Any other tag type gives false.
        /// </summary>
        public override bool CanDisplayTag(G1TagContents contents, bool forceDisplay)
        {
            if (contents.tagType == G1TagContents.TagType.CONFIGURATION_TAG)
            {
                if (contents.records.Any(t => t.messageType == G1TagRecord.MessageType.CONFIGURATION_MSG))
                {
                    // The conversion runs only after the record check, so tags without a
                    // configuration record are never converted here.
                    SystemConfiguration configuration = G1ProtosTransforms.TagContentsToG1SystemConfiguration(contents);
                    if (!forceDisplay && !configuration.HasBluetoothName)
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
                // Any exception from conversion, mapping or view creation falls to the catch,
                // which starts an error coroutine with the deserialization message instead of
                // letting the exception propagate.
                SystemConfiguration tagData = G1ProtosTransforms.TagContentsToG1SystemConfiguration(contents);
                // ActivateItem makes a new rename view, built from the mapped rename model, the
                // active item in place of the current one.
                ActivateItem(ViewModelFactory.CreateBluetoothRenameTagHome(G1ConfigMapper.ToRenameModel(tagData)));
            }
            catch
            {
                Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.G1ErrorDeserializingTag).GetEnumerator());
            }
        }
    }
}
