/*
 * Manages personnel tags on the M1 tag writer as a stack of detail views. It starts with the
 * personnel home view. When a read response carries a firefighter name, or a team name in the FrUs
 * region, it pushes an edit view built from that data. Add, reset, save and write are forwarded to
 * whichever detail view is active, and the matching Can* properties mirror that view's flags so
 * bound buttons follow the stack. Whether team names apply is read from the license region on
 * every access.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.PersonnelTags;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library;
using Elronex.Library.Licensing;
using NLog;
using Tag.MultiIsoInterface.Interfaces;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    [Export(typeof (IM1TagSubViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class M1PersonnelTagViewModel:
        M1TagViewModelBase<IM1PersonnelTagViewModel>, IPersonnelTagParentViewModel
    {
        private bool _canRead;

        [ImportingConstructor]

        public M1PersonnelTagViewModel(
            IM1TagsViewModelFactory viewModelFactory, IEventAggregator messenger)
            : base(viewModelFactory, messenger)
        {
            ListIndex = 1;
        }

        protected override IM1PersonnelTagViewModel CreateInitialView()
        {
            return ViewModelFactory.CreatePersonnelTagHome(this);
        }

        /// <summary>
        /// Uses the active detail view's own header when one is active, and falls back to the fixed
        /// resource name before the first view is attached.
        /// </summary>
        public override string Header
        {
            get
            {
                return ActiveItem != null 
                    ? ActiveItem.Header 
                    : Name;
            }
        }

        public override string Name
        {
            get { return Properties.Resources.M1TagPersonnelTagName; }
        }

        public override bool CanAdd
        {
            get
            {
                return 
                    ActiveItem != null && 
                    ActiveItem.CanCreateNew;
            }
        }

        public override bool CanReset
        {
            get
            {
                return 
                    ActiveItem != null &&
                    ActiveItem.CanResetToDefaults;
            }
        }

        /// <summary>
        /// True only when a detail view is active and that view reports it can write.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                return 
                    ActiveItem != null &&
                    ActiveItem.CanWrite;
            }
        }

        /// <summary>
        /// Only the edit view counts, so AllowsSave turns false again once Back returns to the home
        /// view.
        /// </summary>
        public override bool AllowsSave
        {
            get
            {
                return ActiveItem is PersonnelTagEditViewModel;
            }
        }

        public override bool CanEdit
        {
            get { return false; }
        }

        /// <summary>
        /// Resolves the license through the service locator on every read; true only for region
        /// FrUs.
        /// </summary>
        public bool IsTeamNameSupported
        {
            get { return ServiceLocator.Instance.Resolve<IAlphaControlLicense>().Regioncode == Regioncodes.FrUs; }
        }

        public void PersonnelTag()
        {
        }

        public bool CanRead
        {
            get
            {
                return _canRead;
            }
            set
            {
                _canRead = value;
                NotifyOfPropertyChange(() => CanRead);
            }
        }

        public override void Reset()
        {
            // Forwards to the active view only when that view says a reset is possible; this
            // method and the next two expect a detail view to be active.
            if (ActiveItem.CanResetToDefaults)
            {
                ActiveItem.ResetToDefaults();
            }
        }

        public override void Add()
        {
            if (ActiveItem.CanCreateNew)
            {
                ActiveItem.CreateNew();
            }
        }

        public override void Save()
        {
            if (ActiveItem.CanSave)
            {
                ActiveItem.Save();
            }
        }

        public override void Edit()
        {
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            if (ActiveItem != null)
            {
                DeactivateItem(ActiveItem, true);
            }
        }

        /// <summary>
        /// Sends the request prepared by the active detail view, with no callback.
        /// </summary>
        public override void Write()
        {
            WriteAction(ActiveItem.TagForWriting, null);
        }

        /// <summary>
        /// Both parts must hold, and the &amp;&amp; stops before the name checks when the response
        /// or its personnel section is null.
        /// </summary>
        public override bool CanDisplayTag(M1TagConfigurationReadResponse contents)
        {
            return IsPersonnelTagReadResponse(contents) && ContainsRequiredInformationForDisplaying(contents);
        }

        public override void DisplayTag(M1TagConfigurationReadResponse contents)
        {
            if (CanDisplayTag(contents))
            {
                // The mapped model opens with isNew false. Activating it adds it to the
                // conductor's items, so CanGoBack becomes true and Back returns to the previous
                // view.
                ActivateItem(ViewModelFactory.CreateEditPersonnel(
                    M1PersonnelTagMapper
                        .ToPersonnelModel(contents.personnel, IsTeamNameSupported), false, this));
            }
        }

        /// <summary>
        /// Lets a detail view replace the active item through the overridden ActivateItem, which
        /// pushes the transponder state and raises the Can* notifications.
        /// </summary>
        public void SwitchTo(IM1PersonnelTagViewModel viewModel)
        {
            ActivateItem(viewModel);
        }

        private bool ContainsRequiredInformationForDisplaying(M1TagConfigurationReadResponse contents)
        {
            // && binds tighter than ||, so this reads: name present, or team names supported and
            // team name present. For example, a blank name with team name "Red" passes only in
            // region FrUs.
            return !String.IsNullOrWhiteSpace(contents.personnel.FirefighterName) ||
                   IsTeamNameSupported &&
                   !String.IsNullOrWhiteSpace(contents.personnel.FirefighterTeamName);
        }

        private static bool IsPersonnelTagReadResponse(M1TagConfigurationReadResponse contents)
        {
            return contents != null && contents.personnel != null;
        }
    }
}
