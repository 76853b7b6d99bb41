/*
 * Abstract base for SLS sub-views: SetData pushes data in, GetData reads data back out, and
 * SendData is a callback the owner can set.
 */
using System;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls
{
    [Export(typeof(SlsSubViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public abstract class SlsSubViewModel: ViewModelBase, ISlsSubViewModel
    {
        public abstract void SetData(object messageData);

        public abstract object GetData();

        public Action<object> SendData { get; set; }
    }
}
