/*
 * Shows the combo tab for G1 tags. A Bluetooth-pairing tag is accepted here only when it holds
 * both a pairing record and a personnel record. The initial view is a combo view that gets this
 * view model as parent, a device-locator factory over the G1 service bus resolved from the global
 * service locator, and the shared messenger. A displayed tag is converted to combo data and passed
 * to the active view; no new view is activated.
 */
using Caliburn.Micro;
using System;
using System.ComponentModel.Composition;
using Coroutine = Elronex.AlphaControl.Application.Coroutines;
using Tuple = Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.Device.G1.TagWriter.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    [Export(typeof(IG1TagSubViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class G1ComboTagViewModel : G1TagViewBluetoothModelBase<IComboTagViewModel>, IBluetooothAudioPairingParentTagViewModel
    {
        [ImportingConstructor]
        public G1ComboTagViewModel(IG1TagsViewModelFactory viewModelFactory, Library.IServiceLocator serviceLocator,
            IEventAggregator messenger):base(viewModelFactory, messenger)
        {
            ListIndex = 9;
            StateForWriting = G1TagWriterStateChanged.DeviceState.TransponderFoundG1;
        }

        protected override IComboTagViewModel CreateInitialView()
        {
            // The bus factory comes from Library.ServiceLocator.Instance at the time the view is
            // created, and this view model is passed as the view's parent.
            return ViewModelFactory.CreateComboTagViewModel(this, new Tuple.BlockableDeviceLocatorFactoryG1BtModule(Library.ServiceLocator.Instance.Resolve<IG1ServiceBusFactory>()), _messenger);
        }

        #region Properties

        public override string Header => Properties.Resources.G1ComboTagHeader;

        public override string Name => Properties.Resources.G1ComboTagName;

        #endregion

        /// <summary>
        /// Example: a pairing tag with a BT_PAIRING_MSG record but no PERSONNEL_MSG record gives
        /// false, and any other tag type gives false. forceDisplay is not used.
        /// </summary>
        public override bool CanDisplayTag(G1TagContents contents, bool forceDisplay)
        {
            if (contents.tagType == G1TagContents.TagType.BLUETOOTH_PAIRING_TAG)
            {
                if (contents.records.Exists(t => t.messageType == G1TagRecord.MessageType.BT_PAIRING_MSG))
                {
                    return contents.records.Exists(t =>
                        t.messageType == G1TagRecord.MessageType.PERSONNEL_MSG);
                }
            }
            return false;
        }

        public override void DisplayTag(G1TagContents contents)
        {
            try
            {
                var tagData = G1ProtosTransforms.TagContentsToCombo(contents);
                // FoundData goes to the view that is already active, so the view keeps its own
                // state and is given only the new combo data.
                ActiveItem.FoundData(tagData);
            }
            catch (Exception)
            {
                // Caliburn.Micro.Coroutine is fully qualified because the file's Coroutine alias
                // names the application's coroutines namespace.
                Caliburn.Micro.Coroutine.BeginExecute(new Coroutine.MessengerErrorRoutine(Properties.Resources.G1ErrorDeserializingTag).GetEnumerator());
            }
        }
    }
}
