/*
 * Tag row with no message of its own: setting IsWriteableMessage to false keeps the base CanWrite
 * false, and Write throws NotSupportedException.
 */
using System;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    using Caliburn.Micro;
    using Elronex.Device.TagWriter.Messages;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaTagSubViewModel))]
    public sealed class AlphaTagWelcomeViewModel : AlphaTagSubViewModel
    {
        [ImportingConstructor]
        public AlphaTagWelcomeViewModel(IEventAggregator messenger) : base(messenger)
        {
            IsWriteableMessage = false;
        }

        public override void Write()
        {
            throw new NotSupportedException();
        }
    }
}
