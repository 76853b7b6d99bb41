/*
 * Builds the detail view models for the M1 tag pages. It is exported as a shared MEF part, so one
 * instance serves every page, and each Create method returns a new view model wired to the parent
 * page passed in. Three views need more than the parent: the personnel edit view gets the event
 * aggregator, the reset team view gets the coroutine factory, and the personnel home view gets the
 * factory itself.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    using System.ComponentModel.Composition;
    using Caliburn.Micro;
    using CopyTag;
    using EraseTag;
    using PersonnelTags;
    using PreferredBaseStationTag;
    using Coroutines;
    using AlphaControl.Domain.Models;
    using ResetTeamTag;
    using TallyTag;

    [Export(typeof(IM1TagsViewModelFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class M1TagsViewModelFactory: IM1TagsViewModelFactory
    {
        /// <summary>
        /// Injected once and handed only to personnel edit views.
        /// </summary>
        private readonly IEventAggregator _messenger;
        /// <summary>
        /// Handed only to the reset team tag view.
        /// </summary>
        private readonly ICoRoutineFactory _coRoutineFactory;

        [ImportingConstructor]
        public M1TagsViewModelFactory(IEventAggregator messenger, ICoRoutineFactory coRoutineFactory)
        {
            _messenger = messenger;
            _coRoutineFactory = coRoutineFactory;
        }

        public ICopyTagViewModel CreateCopyTagFinishedViewModel(ICopyTagParentViewModel parent)
        {
            return new CopyTagFinishedViewModel(parent);
        }

        public ICopyTagViewModel CreateCopyTagViewModel(ICopyTagParentViewModel parent)
        {
            return new CopyTagHomeViewModel(parent);
        }

        public ICopyTagViewModel CreateCopyTagWriteViewModel(ICopyTagParentViewModel parent)
        {
            return new CopyTagWriteViewModel(parent);
        }

        /// <summary>
        /// isNew is passed through unchanged; M1PersonnelTagViewModel passes false when it opens a
        /// tag read from the device.
        /// </summary>
        public IM1PersonnelTagViewModel CreateEditPersonnel(M1PersonnelTagModel fromDb, bool isNew,
            IPersonnelTagParentViewModel parent)
        {
            return new PersonnelTagEditViewModel(fromDb, isNew, _messenger, parent);
        }

        public IEraseTagViewModel CreateEraseTagViewModel(IEraseTagParentViewModel parent)
        {
            return new EraseTagViewModel(parent);
        }

        public IM1PersonnelTagViewModel CreatePersonnelTagHome(IPersonnelTagParentViewModel parent)
        {
            // Gives the home view access to this same shared factory along with its parent.
            return new PersonnelTagHomeViewModel(this, parent);
        }

        public IPreferredBaseStationTagViewModel CreatePreferredBaseStationTagHome(IPreferredBaseStationTagParentViewModel parent)
        {
            return new PreferredBaseStationTagViewModel(parent);
        }

        public IResetTeamTagViewModel CreateResetTeamTagViewModel(IResetTeamTagParentViewModel parent)
        {
            return new ResetTeamTagViewModel(_coRoutineFactory, parent);
        }

        public ITallyTagViewModel CreateTallyTagViewModel(ITallyTagParentViewModel parent)
        {
            return new TallyTagViewModel(parent);
        }

        public ICpsTagViewModel CreateCpsTagViewModel(ICpsTagParentViewModel parent)
        {
            return new CpsTag.CpsTagViewModel(parent);
        }
    }
}
