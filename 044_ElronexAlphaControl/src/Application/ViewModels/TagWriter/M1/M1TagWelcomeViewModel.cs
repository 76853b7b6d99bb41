/*
 * Provides an M1 tag sub-view that the container creates as a new, unshared instance for each
 * import; it has an empty header, rejects writes, and does nothing when the tag writer state
 * changes.
 */
using System;
using System.Dynamic;
using System.Windows.Threading;
using Caliburn.Micro;
using NLog;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    using System.ComponentModel.Composition;

    [Export(typeof(IM1TagSubViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public sealed class M1TagWelcomeViewModel : M1TagSubViewModel, IM1TagWelcomeViewModel
    {
        [ImportingConstructor]
        public M1TagWelcomeViewModel(IEventAggregator messenger)
            : base(messenger)
        {
            IsWriteableMessage = false;
        }

        public override string Header
        {
            get { return string.Empty; }
        }

        public override void Write()
        {
            // Any call to Write throws, so callers must not send a write to this sub-view.
            throw new NotSupportedException();
        }

        public bool Back()
        {
            // Returns false in every case.
            return false;
        }

        public override void OnTagWriterStateChanged(ITransponderInfo transponderInfo)
        {
        }
    }
}
