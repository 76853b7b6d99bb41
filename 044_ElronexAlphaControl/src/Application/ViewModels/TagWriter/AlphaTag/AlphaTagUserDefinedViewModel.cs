/*
 * Tag row that writes a user-defined alarm setting made of a primary alarm, a secondary alarm and
 * an appearance. The three properties notify on change, Write packs them into one
 * AlphaTagUserDefined message, and SetData copies a received message back into them. It is
 * writable from construction and sits at list index 7.
 */
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    using Caliburn.Micro;

    using Elronex.AlphaControl.Properties;
    using Elronex.Device.TagWriter.Messages;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaTagSubViewModel))]
    [AlphaTagMessage(typeof(AlphaTagUserDefined))]
    public sealed class AlphaTagUserDefinedViewModel : AlphaTagSubViewModel
    {
        /// <summary>
        /// These backing fields hold the enums' default values until SetData or the view assigns
        /// them.
        /// </summary>
        private AlphaTagUserDefined.AlarmType _primaryAlarm;

        private AlphaTagUserDefined.AlarmType _secondaryAlarm;

        private AlphaTagUserDefined.AppearanceType _appearance;

        [ImportingConstructor]
        public AlphaTagUserDefinedViewModel(IEventAggregator messenger) : base(messenger)
        {
            _getDisplayName = displayName => Resources.AlphaTagUserDefined;
            _getDescription = description => Resources.AlphaTagUserDefinedDescription;
                IsWriteableMessage = true;
                CanWrite = true;
                this.ListIndex = 7;
        }

        public AlphaTagUserDefined.AlarmType PrimaryAlarm
        {
            get
            {
                return _primaryAlarm;
            }

            set
            {
                _primaryAlarm = value;
                this.NotifyOfPropertyChange(() => this.PrimaryAlarm);
            }
        }

        public AlphaTagUserDefined.AlarmType SecondaryAlarm
        {
            get
            {
                return _secondaryAlarm;
            }

            set
            {
                _secondaryAlarm = value;
                this.NotifyOfPropertyChange(() => this.SecondaryAlarm);
            }
        }

        public AlphaTagUserDefined.AppearanceType Appearance
        {
            get
            {
                return _appearance;
            }

            set
            {
                _appearance = value;
                this.NotifyOfPropertyChange(() => this.Appearance);
            }
        }

        /// <summary>
        /// Each field is taken from the current property value, with no validation here.
        /// </summary>
        public override void Write()
        {
            Write(new AlphaTagUserDefined { primary_alarm = PrimaryAlarm, secondary_alarm = SecondaryAlarm, appearance = Appearance });
        }

        public override void SetData(object messageData)
        {
            // The as cast leaves data null for any other message type, so such a message takes the
            // same fallback as a missing one.
            AlphaTagUserDefined data = messageData as AlphaTagUserDefined;
            // Without matching data, the row falls back to both alarms disabled and appearance
            // ONCE. This way the controls never show stale values from an earlier read.
            PrimaryAlarm = (data == null ? AlphaTagUserDefined.AlarmType.OFF : data.primary_alarm);
            SecondaryAlarm = (data == null ? AlphaTagUserDefined.AlarmType.OFF : data.secondary_alarm);
            Appearance = (data == null ? AlphaTagUserDefined.AppearanceType.ONCE : data.appearance);
        }
    }
}
