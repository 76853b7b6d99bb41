/*
 * Handles the preferred base station setting on M1 tags. A single detail view shows the value read
 * from a tag, and ResetPreferredBasestation writes a configuration whose preferred base ID is 0.
 * Licensing hides the feature in region FrCa. Add, save and edit are disabled, while reset is
 * always offered and forwarded to the detail view. Read responses reach the detail view through
 * DisplayTag once CanDisplayTag accepts them.
 */
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.PreferredBaseStationTag;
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
    [Export(typeof(IM1TagSubViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class M1PreferredBaseStationTagViewModel :
        M1TagViewModelBase<IPreferredBaseStationTagViewModel>, IPreferredBaseStationTagParentViewModel
    {
        private bool _canRead;

        [ImportingConstructor]

        public M1PreferredBaseStationTagViewModel(
            IM1TagsViewModelFactory viewModelFactory, IEventAggregator messenger)
            : base(viewModelFactory, messenger)
        {
            ListIndex = 2;
        }

        protected override IPreferredBaseStationTagViewModel CreateInitialView()
        {
            return ViewModelFactory.CreatePreferredBaseStationTagHome(this);
        }

        public override string Header
        {
            get { return Properties.Resources.M1TagPreferredBaseStationId; }
        }

        public override string Name
        {
            get { return Properties.Resources.M1TagPreferredBaseStationId; }
        }

        /// <summary>
        /// A null region code is treated as FrCa, so a license without a region also leaves this
        /// feature unlicensed; any other region enables it.
        /// </summary>
        public override bool IsLicensed
        {
            get
            {
                return (ServiceLocator.Instance.Resolve<IAlphaControlLicense>().Regioncode ?? Regioncodes.FrCa) != Regioncodes.FrCa;
            }
        }

        public override bool CanAdd
        {
            get { return false; }
        }

        /// <summary>
        /// Always true, so Reset expects a detail view to be active whenever it is invoked.
        /// </summary>
        public override bool CanReset
        {
            get { return true; }
        }

        public override bool CanSave
        {
            get { return false; }
        }

        public override bool CanEdit
        {
            get { return false; }
        }

        public override bool AllowsSave
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the configuration request that the active detail view has prepared, with no
        /// callback.
        /// </summary>
        public override void Write()
        {
            WriteAction(ActiveItem.TagForWriting, null);
        }

        public override void Reset()
        {
            ActiveItem.ResetToDefaults();
        }


        public void ResetPreferredBasestation()
        {

            // The base CanWrite requires an active detail view that can write and an ISO15693 tag,
            // which also means _transponderInfo is not null when the serial number is read below.
            if (CanWrite)
            {
                // Only PreferredBaseId is set on the new configuration; every other field keeps
                // its default value.
                var configuration = new M1TagConfiguration { PreferredBaseId = 0 };
                var tagReq = new M1TagConfigurationWriteRequest
                {
                    configuration = configuration,
                    tag_id = _transponderInfo.SerialNumber
                };

                WriteAction(tagReq, null);
            }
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

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            if (ActiveItem != null)
            {
                DeactivateItem(ActiveItem, true);
            }
        }

        /// <summary>
        /// A response is shown only when it has a configuration section; a response carrying only
        /// personnel data is rejected here.
        /// </summary>
        public override bool CanDisplayTag(M1TagConfigurationReadResponse contents)
        {
            return 
                contents != null && 
                contents.configuration != null &&
                contents.configuration.PreferredBaseId >= 0;
        }

        public override void DisplayTag(M1TagConfigurationReadResponse contents)
        {
            if (CanDisplayTag(contents))
            {
                // The configuration is handed to the current detail view rather than opening a new
                // one, so the view stack does not grow.
                ActiveItem.DisplayTag(contents.configuration);
            }
        }
    }
}
