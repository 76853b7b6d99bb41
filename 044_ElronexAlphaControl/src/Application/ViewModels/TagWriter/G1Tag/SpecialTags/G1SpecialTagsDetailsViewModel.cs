/*
 * Page of fixed special tags: three reset tags and four training-mode tags, each pairing resource
 * keys with a preset G1 configuration. It produces no tag contents itself. Choosing a tag passes
 * its configuration to the parent, which does the writing. Writing is enabled from the device
 * state reported through OnStateChanged.
 */
using System;
using System.Collections.Generic;
using Elronex.AlphaControl.Application.Utilities;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.RadioConfigTags;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.AlphaControl.Properties;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.Library.Extensions;
using static ELRONEX.Scba.G1.SystemConfiguration;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.SpecialTags
{
    public class G1SpecialTagsDetailsViewModel : ViewModelBase, IG1SpecialTagsViewModel
    {
        private bool _canWrite;

        private readonly IG1SpecialTagParent _parent;

        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        /// <summary>
        /// Raises a property notification on every assignment, even when the value is unchanged.
        /// </summary>
        public bool CanWrite { get { return _canWrite; } set { _canWrite = value; NotifyOfPropertyChange(() => CanWrite); } }

        /// <summary>
        /// Gets the list of available Special reset tags.
        /// </summary>
        /// <value>The list of reset tags.</value>
        public IEnumerable<SpecialTag> ResetTags { get; private set; }
        /// <summary>
        /// Gets the list of available Special training tags.
        /// </summary>
        /// <value>The list of training tags.</value>
        public IEnumerable<SpecialTag> TrainingTags { get; private set; }

        /// <summary>
        /// Always null: writes from this page go through WriteSpecialTag to the parent instead of
        /// through TagForWriting.
        /// </summary>
        public G1TagContents TagForWriting { get { return null; } }

        public G1SpecialTagsDetailsViewModel(IG1SpecialTagParent parent)
        {
            _parent = parent;

            // The strings are resource keys that SpecialTag resolves into Header and Description.
            // Each reset config sets Exists on the user data state plus a single reset flag.
            ResetTags = new List<SpecialTag>()
            {
                new SpecialTag("G1SpecialResetTagsName", "G1SpecialResetTagsDescription",
                    new G1ConfigModel {UserDataState = new G1UserDataStateModel{Exists = true, ResetTags = true}}),
                new SpecialTag("G1SpecialResetOverhaulName", "G1SpecialResetOverhaulDescription",
                    new G1ConfigModel {UserDataState = new G1UserDataStateModel{Exists = true, ResetOverhaul = true}}),
                new SpecialTag("G1SpecialResetBluetoothBondingName", "G1SpecialResetBluetoothBondingDescription",
                    new G1ConfigModel {UserDataState = new G1UserDataStateModel{Exists = true, ResetBluetoothBonding = true}})
            };

            // Training tags set only TrainingMode, one value per tag, and leave UserDataState
            // unassigned.
            TrainingTags = new List<SpecialTag>()
            {
                new SpecialTag("G1SpecialTrainingDisabledName", "G1SpecialTrainingDisabledDescription",
                    new G1ConfigModel {TrainingMode = TrainingModeType.TRAINING_DISABLED}),
                new SpecialTag("G1SpecialTrainingEvacName", "G1SpecialTrainingEvacDescription",
                    new G1ConfigModel {TrainingMode = TrainingModeType.TRAINING_EVAC}),
                new SpecialTag("G1SpecialTrainingBatteryName", "G1SpecialTrainingBatteryDescription",
                    new G1ConfigModel {TrainingMode = TrainingModeType.TRAINING_BATTERY}),
                new SpecialTag("G1SpecialTrainingTempName", "G1SpecialTrainingTempDescription",
                    new G1ConfigModel {TrainingMode = TrainingModeType.TRAINING_TEMPERATURE})
            };
        }

        /// <summary>
        /// Writing is allowed only while a G1 tag is on the writer. The setter does not raise CanWriteChanged.
        /// </summary>
        public void OnStateChanged(G1TagWriterStateChanged.DeviceState state) { CanWrite = state == G1TagWriterStateChanged.DeviceState.TransponderFoundG1; }

        /// <summary>
        /// Refreshes the resource strings.
        /// </summary>
        public void RefreshStrings() {
            // Re-resolves each tag's Header and Description from the resources and raises their
            // change notifications.
            ResetTags.ForEach(t => t.RefreshStrings());
            TrainingTags.ForEach(t => t.RefreshStrings());
        }
        /// <summary>
        /// Nothing is passed on if no parent was given. Otherwise only the tag's configuration goes
        /// to the parent.
        /// </summary>
        public void WriteSpecialTag(SpecialTag tag) { if (_parent != null) _parent.WriteSpecialTag(tag.ConfigForTag); }

    }
}
