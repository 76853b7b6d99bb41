/*
 * Tag row at list index 6 that is always writable and, on Write, sends an AlphaTagPairing message
 * that carries no data from the view model.
 */
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    using Caliburn.Micro;

    using Elronex.AlphaControl.Properties;
    using Elronex.Device.TagWriter.Messages;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaTagSubViewModel))]
    [AlphaTagMessage(typeof(AlphaTagPairing))]
    public sealed class AlphaTagPairingViewModel : AlphaTagSubViewModel
    {
        /// <summary>
        /// There is no SetData override, so a tag read leaves this row unchanged.
        /// </summary>
        [ImportingConstructor]
        public AlphaTagPairingViewModel(IEventAggregator messenger) : base(messenger)
        {
            _getDisplayName = displayName => Resources.AlphaTagPairing;
            _getDescription = description => Resources.AlphaTagPairingDescription;
                IsWriteableMessage = true;
                CanWrite = true;
                this.ListIndex = 6;
        }

        public override void Write()
        {
            Write(new AlphaTagPairing());
        }
    }
}
