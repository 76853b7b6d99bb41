/*
 * Tag row at list index 2 that is always writable and, on Write, sends an empty AlphaTagRepeater
 * message. It has no data of its own and does not override SetData.
 */
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    using Caliburn.Micro;

    using Elronex.AlphaControl.Properties;
    using Elronex.Device.TagWriter.Messages;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaTagSubViewModel))]
    [AlphaTagMessage(typeof(AlphaTagRepeater))]
    public sealed class AlphaTagRepeaterViewModel : AlphaTagSubViewModel
    {
        [ImportingConstructor]
        public AlphaTagRepeaterViewModel(IEventAggregator messenger) : base(messenger)
        {
            _getDisplayName = displayName => Resources.AlphaTagRepeater;
            _getDescription = description => Resources.AlphaTagRepeaterDescription;
                IsWriteableMessage = true;
                CanWrite = true; // Will always send this a message
                this.ListIndex = 2;
        }

        public override void Write()
        {
            Write(new AlphaTagRepeater());
        }
    }
}
