/*
 * Provides the team-name reset for M1 tags, offered only where the license region is FrUs.
 * ResetTeamTag writes a personnel block with an empty team name to the detected tag. Every generic
 * command, Write included, reports false, so the reset runs only through ResetTeamTag.
 * CanDisplayTag recognises read responses whose personnel data has no firefighter name and an
 * empty team name. DisplayTag is not overridden, so the base version, which does nothing, applies.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ResetTeamTag;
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
    public class M1ResetTeamTagViewModel : M1TagViewModelBase<IResetTeamTagViewModel>, IResetTeamTagParentViewModel
    {
        private bool _canRead;

        [ImportingConstructor]
        public M1ResetTeamTagViewModel(IM1TagsViewModelFactory viewModelFactory, IEventAggregator messenger)
            : base(viewModelFactory, messenger)
        {
            ListIndex = 5;
        }

        protected override IResetTeamTagViewModel CreateInitialView()
        {
            // Unlike most of the other M1 detail views, this one also receives the coroutine
            // factory from the factory.
            return ViewModelFactory.CreateResetTeamTagViewModel(this);          
        }

        public override string Header
        {
            get { return Properties.Resources.M1ResetTeamNameTag; }
        }

        public override string Name
        {
            get { return Properties.Resources.M1ResetTeamNameTag; }
        }

        public override bool IsLicensed
        {
            get
            {
                return ServiceLocator.Instance.Resolve<IAlphaControlLicense>().Regioncode == Regioncodes.FrUs;
            }
        }

        public override bool CanAdd
        {
            get
            {
                return false;
            }
        }

        public override bool CanReset
        {
            get
            {
                return false;
            }
        }

        public override bool CanSave
        {
            get
            {
                return false;
            }
        }

        public override bool CanEdit
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Overrides the base rule outright, so the shared write command stays disabled whatever
        /// the tag or the detail view reports.
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }

        public void ResetTeamTag()
        {
            // Checks tag presence alone, not CanWrite, because CanWrite here is always false; the
            // inherited rule accepts only ISO15693 transponders.
            if (IsTagAvailable)
            {
                // Only the personnel part of the request is filled; its configuration is left
                // unset.
                var configurationWriteRequest = new M1TagConfigurationWriteRequest();
                var personnel = new M1TagPersonnel();

                // CanDisplayTag compares against this same empty string.
                personnel.FirefighterTeamName = string.Empty;

                configurationWriteRequest.personnel = personnel;

                configurationWriteRequest.tag_id = _transponderInfo.SerialNumber;

                WriteAction(configurationWriteRequest, null);
            }
            
        }

        public override bool AllowsSave
        {
            get
            {
                return false;
            }
        }

        public override void Reset()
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

        public override void Add()
        {
        }

        public override void Save()
        {
        }

        public override void Edit()
        {
        }

        /// <summary>
        /// Closing the active detail view also detaches its CanWriteChanged handler through the
        /// base DeactivateItem override.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            if (ActiveItem != null)
            {
                DeactivateItem(ActiveItem, true);
            }
        }


        public override bool CanDisplayTag(M1TagConfigurationReadResponse contents)
        {
            // A missing response or personnel section is rejected first, so the Specified flags
            // are never read on null.
            if (contents == null || contents.personnel == null)
            {
                return false;
            }

            // All three must hold. For example, no name, team name specified and "" passes, while
            // team name "Blue" or any specified firefighter name fails. The team name is
            // dereferenced whenever its Specified flag is true.
            return !contents.personnel.FirefighterNameSpecified &&
                   contents.personnel.FirefighterTeamNameSpecified &&
                   contents.personnel.FirefighterTeamName.Equals(string.Empty);
        }
    }
}
