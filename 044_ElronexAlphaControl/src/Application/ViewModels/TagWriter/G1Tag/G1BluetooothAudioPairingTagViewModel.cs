/*
 * Tab view model for Bluetooth audio pairing tags: it decides whether a read G1 tag belongs to it,
 * turns matching tag contents into pairing data and hands them to its active child view. Writing
 * follows the base class, so CanWrite becomes true only once the writer reports a G1 transponder.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.Extensions;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Domain.Models.BluetoothTags;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.Library;
using Elronex.AlphaControl.Domain.Scba;
using ELRONEX.BluetoothPairingTag;
using Elronex.Device.G1.TagWriter.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    [Export(typeof(IG1TagSubViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class G1BluetooothAudioPairingTagViewModel : G1TagViewBluetoothModelBase<IBluetooothAudioPairingTagViewModel>, IBluetooothAudioPairingParentTagViewModel
    {
        [ImportingConstructor]
        public G1BluetooothAudioPairingTagViewModel(IG1TagsViewModelFactory viewModelFactory, IServiceLocator serviceLocator, IEventAggregator messenger)
            : base(viewModelFactory, messenger)
        {
            ListIndex = 8;
            // The base CanWrite compares the reported device state to this value, so writes are
            // offered only while a G1 transponder is on the writer.
            StateForWriting = G1TagWriterStateChanged.DeviceState.TransponderFoundG1;
        }

        protected override IBluetooothAudioPairingTagViewModel CreateInitialView()
        {
            // The base class calls this when a view first attaches. The device locator factory
            // gets its bus factory through the static ServiceLocator.Instance.
            return ViewModelFactory.CreateBluetooothAudioPairingTagViewModel(this, new BlockableDeviceLocatorFactoryG1BtModule(ServiceLocator.Instance.Resolve<IG1ServiceBusFactory>()), _messenger);
        }

        public override string Header
        {
            get { return AlphaControl.Properties.Resources.G1BluetooothAudioPairingTagHeader; }
        }

        public override string Name
        {
            get { return AlphaControl.Properties.Resources.G1BluetooothAudioPairingTagName; }
        }

        public override bool CanDisplayTag(G1TagContents contents, bool forceDisplay)
        {
            // A tag matches only if its type is the pairing type, it has at least one pairing
            // record and it has no personnel record. A pairing tag that also carries personnel
            // data is therefore not shown here.
            return (contents.tagType == G1TagContents.TagType.BLUETOOTH_PAIRING_TAG && contents.records.Exists(t => t.messageType == G1TagRecord.MessageType.BT_PAIRING_MSG) && !contents.records.Exists(t => t.messageType == G1TagRecord.MessageType.PERSONNEL_MSG) );
        }

        public override void DisplayTag(G1TagContents contents)
        {
            try {
                // Any failure lands in the catch and is shown as a deserialising error through the
                // messenger coroutine. This covers the transform, FoundData, and a null
                // ActiveItem.
                var data = G1ProtosTransforms.TagContentsToBluetooothAudioPairing(contents);
                ActiveItem.FoundData(data);
            }
            catch {
                Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.G1ErrorDeserializingTag).GetEnumerator() );
            }
        }
    }
}
