/*
 * Abstract base for sub view models, exported through MEF under its own type; the NonShared policy
 * gives each import a new instance.
 */
using System;
using System.ComponentModel.Composition;
using Elronex.AlphaControl.Application.Services;
using Elronex.Library.Ui.Primitives;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof (AlphaLinkSubViewModel))]
    public abstract class AlphaLinkSubViewModel : ViewModelBase, IAlphaLinkSubViewModel
    {
        /// <summary>
        /// Callback that the owner assigns for outgoing data; it stays null until something sets
        /// it.
        /// </summary>
        public Action<object> SendData { get; set; }
        public abstract void SetData(object messageData);
        public abstract object GetData();
    }
}
