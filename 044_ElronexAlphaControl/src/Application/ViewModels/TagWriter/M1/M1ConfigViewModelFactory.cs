namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    using System.ComponentModel.Composition;
    using Elronex.AlphaControl.Domain.Models;
    using IEventAggregator = Caliburn.Micro.IEventAggregator;


    /// <summary>
    /// One shared factory; each call makes a new view model, and only the edit view gets the
    /// messenger.
    /// </summary>
    [Export(typeof(IM1ConfigViewModelFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class M1ConfigViewModelFactory : IM1ConfigViewModelFactory
    {
        private readonly IEventAggregator _messenger;

        [ImportingConstructor]
        public M1ConfigViewModelFactory(IEventAggregator messenger)
        {
            _messenger = messenger;
        }

        /// <summary>
        /// Create Home config view based on the configuration model.
        /// </summary>
        /// <returns>Returns the configuration home.</returns>
        public IM1ConfigViewModel CreateConfigHome(IM1ConfigViewModelParent parent)
        {
            // The factory passes itself so the home view can open the details and edit views.
            return new M1ConfigHomeViewModel(this, parent);
        }

        /// <summary>
        /// Create edit config.
        /// </summary>
        /// <param name="fromDb">From database.</param>
        /// <param name="isNew">if set to <c>true</c> [is new].</param>
        /// <param name="parent">The parent.</param>
        /// <returns></returns>
        public IM1ConfigViewModel CreateEditConfig(M1ConfigModel fromDb, bool isNew, IM1ConfigViewModelParent parent)
        {
            return new M1ConfigEditViewModel(fromDb, isNew, _messenger, parent);
        }

        /// <summary>
        /// The model is handed over as it is, with no clone; the details view shows this same
        /// instance.
        /// </summary>
        public IM1ConfigViewModel CreateConfigDetails(M1ConfigModel fromDb, IM1ConfigViewModelParent parent)
        {
            return new M1ConfigDetailsViewModel(fromDb, this, parent);
        }
    }
}
