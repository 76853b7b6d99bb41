/*
 * Recognises configuration tags that carry a training-mode, user-data-state or
 * overhaul-acknowledge field and reports what a read one means in an info dialog. It has no
 * home/details/edit flow: CanWrite is false, every toolbar command is disabled and each command
 * method is empty. Tag-writer state changes are passed on to the active child view.
 * WriteSpecialTag maps a G1ConfigModel to tag contents and hands them to the base RequestToWrite.
 */
using Caliburn.Micro;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.SpecialTags;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.AlphaControl.Properties;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.Library;
using ELRONEX;
using ELRONEX.Scba.G1;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    [Export(typeof(IG1TagSubViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class G1SpecialTagsViewModel : G1TagViewModelBase<IG1SpecialTagsViewModel>, IG1SpecialTagParent
    {
        public override bool CanWrite { get { return false; } }

        [ImportingConstructor]
        public G1SpecialTagsViewModel(IG1TagsViewModelFactory viewModelFactory, IEventAggregator messenger) : base(viewModelFactory, messenger)
        {
            ListIndex = 5;
            StateForWriting = G1TagWriterStateChanged.DeviceState.TransponderFoundG1;
        }

        protected override IG1SpecialTagsViewModel CreateInitialView()
        {
            return ViewModelFactory.CreateSpecialTagViewModel(this);
        }

        /// <summary>
        /// Runs the base handling first, then passes the same state to the active child, if there
        /// is one.
        /// </summary>
        public override void OnTagWriterStateChanged(G1TagWriterStateChanged.DeviceState state)
        {
            base.OnTagWriterStateChanged(state);

            if (ActiveItem != null) 
            {
                ActiveItem.OnStateChanged(state);
            }
        }

        public override string Header { get { return Resources.G1TagSpecialTags; } }
        public override string Name { get { return Resources.G1TagSpecialTags; } }

        public override bool AllowsSave { get { return false; } }
        public override bool CanAdd { get { return false; } }
        public override bool CanReset { get { return false; } }
        public override bool CanSave { get { return false; } }
        public override bool CanEdit { get { return false; } }
        public override void Reset() { }
        public override void Save() { }
        public override void Edit() { }
        public override void Add() { }

        /// <summary>
        /// Applies the same type and record checks as the configuration view but accepts the tag
        /// only when one of three fields is present. The Bluetooth name alone does not qualify, and
        /// forceDisplay is not used.
        /// </summary>
        public override bool CanDisplayTag(G1TagContents contents, bool forceDisplay)
        {
            if (contents.tagType == G1TagContents.TagType.SystemConfiguration)
            {
                if (contents.records.Any(t => t.messageType == G1TagRecord.MessageType.CONFIGURATION_MSG))
                {
                    var config = G1ProtosTransforms.TagContentsToG1SystemConfiguration(contents);

                    if (config.HasTrainingMode || config.HasUserDataState || config.HasOverhaulAlarmAck)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        public override void DisplayTag(G1TagContents contents)
        {
            // Nothing here catches conversion errors, unlike DisplayTag in the other tag views.
            var config = G1ProtosTransforms.TagContentsToG1SystemConfiguration(contents);
            var specialName = GetDisplayTextForConfig(config);
            // For example, a training-mode tag gets its training name formatted into
            // G1SpecialTagReadFormat.
            var displayText = string.Format(Resources.G1SpecialTagReadFormat, specialName);

            // When the lookup falls back to the unknown message, that message is shown alone
            // rather than inside the read format.
            if (specialName.Equals(Resources.G1UnknownTagMessage))
            {
                displayText = specialName;
            }

            // The dialog coroutine comes from ICoRoutineFactory, resolved through the service
            // locator, and is executed immediately.
            ServiceLocator.Instance.Resolve<ICoRoutineFactory>().InfoDialog(displayText).Execute();
        }

        public void WriteSpecialTag(G1ConfigModel model)
        {
            // The model is mapped to tag contents before the write request, so the base receives
            // the same shape of data that a read tag has.
            RequestToWrite(G1ConfigMapper.ToTagContents(model));
        }

        /// <summary>
        /// Checks fields in a fixed priority: user data state, then training mode, then overhaul
        /// ack. A tag with both user data state and training mode set is described by its user data
        /// state only.
        /// </summary>
        private string GetDisplayTextForConfig(SystemConfiguration config)
        {
            if (config.HasUserDataState)
            {
                return GetDisplayTextForUserDataState(config);
            }
            if (config.HasTrainingMode)
            {
                return GetDisplayTextForTrainingMode(config);
            }
            // An overhaul ack field set to anything other than ENABLED falls through to unknown.
            if (config.HasOverhaulAlarmAck && config.overhaulAlarmAck == SystemConfiguration.OperationalState.ENABLED)
            {
                return Resources.G1SpecialOverhaulAckName;
            }

            return Resources.G1UnknownTagMessage;
        }

        private string GetDisplayTextForUserDataState(SystemConfiguration config)
        {
            // Only the first user-data-state entry decides the text; any further entries are
            // ignored.
            var userDataState = config.userDataState.First();

            switch (userDataState.resource)
            {
                case UserDataState.RESOURCE.USER_DATA_CONFIG:
                    return Resources.G1SpecialResetConfigName;
                case UserDataState.RESOURCE.USER_DATA_LOGS:
                    return Resources.G1SpecialResetLogsName;
                case UserDataState.RESOURCE.USER_DATA_OVERHAUL:
                    return Resources.G1SpecialResetOverhaulName;
                case UserDataState.RESOURCE.USER_DATA_BLUETOOTH_BONDING:
                    return Resources.G1SpecialResetBluetoothBondingName;
                case UserDataState.RESOURCE.USER_DATA_TAGS:
                    return Resources.G1SpecialResetTagsName;
                default:
                    // Any other resource value gives the unknown message, which DisplayTag then
                    // shows unformatted.
                    return Resources.G1UnknownTagMessage;
            }
        }

        private string GetDisplayTextForTrainingMode(SystemConfiguration config)
        {
            switch (config.trainingMode)
            {
                case SystemConfiguration.TrainingModeType.TRAINING_BATTERY:
                    return Resources.G1SpecialTrainingBatteryName;
                case SystemConfiguration.TrainingModeType.TRAINING_DISABLED:
                    return Resources.G1SpecialTrainingDisabledName;
                case SystemConfiguration.TrainingModeType.TRAINING_EVAC:
                    return Resources.G1SpecialTrainingEvacName;
                case SystemConfiguration.TrainingModeType.TRAINING_PASS_DELAY:
                    return Resources.G1SpecialTrainingPassDelayName;
                case SystemConfiguration.TrainingModeType.TRAINING_TEMPERATURE:
                    return Resources.G1SpecialTrainingTempName;
                default:
                    // Training modes not listed above fall back to the unknown message.
                    return Resources.G1UnknownTagMessage;
            }
        }
    }
}
