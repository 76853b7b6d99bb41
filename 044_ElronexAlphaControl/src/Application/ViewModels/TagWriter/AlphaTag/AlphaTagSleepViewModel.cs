/*
 * Tag row at list index 8 that is always writable and, on Write, sends an empty AlphaTagSleep
 * message. It holds no data and does not override SetData.
 */
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    using Caliburn.Micro;

    using Elronex.AlphaControl.Properties;
    using Elronex.Device.TagWriter.Messages;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaTagSubViewModel))]
    [AlphaTagMessage(typeof(AlphaTagSleep))]
    public sealed class AlphaTagSleepViewModel : AlphaTagSubViewModel
    {
        [ImportingConstructor]
        public AlphaTagSleepViewModel(IEventAggregator messenger) : base(messenger)
        {
            _getDisplayName = displayName => Resources.AlphaTagSleep;
            _getDescription = description => Resources.AlphaTagSleepDescription;
                IsWriteableMessage = true;
                CanWrite = true;
                this.ListIndex = 8;
        }

        public override void Write()
        {
            Write(new AlphaTagSleep());
        }
    }
}
