namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    using System.ComponentModel.Composition;
    using Caliburn.Micro;
    using Elronex.AlphaControl.Application.Coroutines;
    using Elronex.AlphaControl.Domain.Models;
    using Elronex.AlphaControl.Properties;

    /// <summary>
    /// Main view model for all M1 config stuff.  All calls to particular views will be handle by this module.
    /// </summary>
    [Export(typeof(IM1ConfigSubViewModel))]
    [Export(typeof(IM1ConfigMainViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class M1ConfigMainViewModel : M1ConfigViewModelBase<IM1ConfigViewModel>, IM1ConfigViewModelParent,
                                         IM1ConfigMainViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="M1ConfigMainViewModel"/> class.
        /// </summary>
        /// <param name="viewModelFactory">The view model factory.</param>
        /// <param name="messenger">The Caliburn messenger.</param>
        [ImportingConstructor]
        public M1ConfigMainViewModel(IM1ConfigViewModelFactory viewModelFactory, IEventAggregator messenger) :
            base(viewModelFactory, messenger)
        {
            // Fixed position of this tab in the tab list.
            ListIndex = 2;
        }

        /// <summary>
        /// Creates the initial view.
        /// </summary>
        /// <returns>Returns the Config Home view</returns>
        protected override IM1ConfigViewModel CreateInitialView()
        {
            return ViewModelFactory.CreateConfigHome(this);
        }

        #region ViewModel Overriden Properties

        /// <summary>
        /// Gets the header.
        /// </summary>
        /// <value>The header.</value>
        public override string Header
        {
            get
            {
                return Resources.M1ConfigName;
            }
        }

        /// <summary>
        /// Gets the name of the Object.
        /// </summary>
        /// <returns>A string that can be used to identify Object.</returns>
        public override string Name
        {
            get
            {
                return Resources.M1ConfigName;
            }
        }

        
        #region Module Toolbar Buttons

        public override bool CanAdd
        {
            get
            {
                return ActiveItem != null && ActiveItem.CanAdd;
            }
        }

        /// <summary>
        /// Starts creating a new record.
        /// </summary>
        public override void Add()
        {
            if (ActiveItem != null)
            {
                ActiveItem.CreateNew();
            }
        }

        public override bool CanSave
        {
            get
            {
                // Save also needs CanWrite, so a configuration that still has validation errors
                // cannot be saved even when its CanSave is true.
                return ActiveItem != null && ActiveItem.CanSave && ActiveItem.CanWrite;
            }
        }

        /// <summary>
        /// Saves changes to the database.
        /// </summary>
        public override void Save()
        {
            if (ActiveItem != null)
            {
                ActiveItem.Save();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can edit.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can edit; otherwise, <c>false</c>.
        /// </value>
        public override bool CanEdit
        {
            get
            {
                return ActiveItem != null && ActiveItem.CanEdit;
            }
        }

        /// <summary>
        /// Edits this instance.
        /// </summary>
        public override void Edit()
        {
            if (ActiveItem != null)
            {
                ActiveItem.Edit();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can reset.
        /// </summary>
        public override bool CanReset
        {
            get
            {
                return ActiveItem != null && ActiveItem.CanReset;
            }
        }

        /// <summary>
        /// Resets to defaults.
        /// </summary>
        public override void Reset()
        {
            if (ActiveItem != null)
            {
                ActiveItem.ResetToDefaults();
            }
        }

        #endregion

        #endregion ViewModel Overriden Properties

        #region Overriden IConfigViewModelX members

        /// <summary>
        /// Any non-null configuration is accepted; the content is not checked here.
        /// </summary>
        public override bool CanDisplayConfig(M1ConfigModel contents) => contents != null;

        public override void DisplayConfig(M1ConfigModel contents)
        {
            try
            {
                // Cuts the stack down to the home screen so that back from the details view
                // returns to home instead of to an old edit or details screen.
                if (Items.Count > 1)
                {
                    // remove all but the first
                    var first = Items[0];
                    // Items is changed directly, so the removed screens are not deactivated and
                    // their CanWriteChanged handlers stay attached.
                    Items.Clear();
                    Items.Add(first);
                }
                else if (Items.Count == 0)
                {
                    // add home config view
                    Items.Add(ViewModelFactory.CreateConfigHome(this));
                }

                ActivateItem(ViewModelFactory.CreateConfigDetails(contents, this));
            }
            catch
            {
                // Any failure while building the views is reported as a deserialization error
                // through the messenger.
                Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.G1ErrorDeserializingTag).GetEnumerator(), null, null);
            }
        }

        #endregion
    }
}
