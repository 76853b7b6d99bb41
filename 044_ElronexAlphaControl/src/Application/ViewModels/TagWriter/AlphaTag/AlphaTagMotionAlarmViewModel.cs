/*
 * Tag row at list index 4 that toggles a motion alarm flag and writes it in an AlphaTagMotionAlarm
 * message. It is writable from construction.
 */
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    using Caliburn.Micro;

    using Elronex.AlphaControl.Properties;
    using Elronex.Device.TagWriter.Messages;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaTagSubViewModel))]
    [AlphaTagMessage(typeof(AlphaTagMotionAlarm))]
    public sealed class AlphaTagMotionAlarmViewModel : AlphaTagSubViewModel
    {
        private bool _isActiveMotionAlarm;

        public bool IsActiveMotionAlarm
        {
            get
            {
                return _isActiveMotionAlarm;
            }

            set
            {
                _isActiveMotionAlarm = value;
                this.NotifyOfPropertyChange(() => IsActiveMotionAlarm);
            }
        }

        [ImportingConstructor]
        public AlphaTagMotionAlarmViewModel(IEventAggregator messenger) : base(messenger)
        {
            _getDisplayName = displayName => Resources.AlphaTagMotionAlarm;
            _getDescription = description => Resources.AlphaTagMotionAlarmDescription;
                IsWriteableMessage = true;
            CanWrite = true;
                this.ListIndex = 4;
        }

        public override void Write()
        {
            // The current flag travels as the message's active field.
            Write(new AlphaTagMotionAlarm { active = IsActiveMotionAlarm });
        }

        /// <summary>
        /// Flips the flag through the property so that the view is notified.
        /// </summary>
        public void Toggle()
        {
            this.IsActiveMotionAlarm = !this.IsActiveMotionAlarm;
        }

        public override void SetData(object messageData)
        {
            var data = messageData as AlphaTagMotionAlarm;
            // A null or foreign message resets the flag to false instead of leaving the previous
            // value.
            IsActiveMotionAlarm = data != null && data.active;
        }
    }
}
