/*
 * Holds four reset requests for user data (tags, configuration, overhaul and Bluetooth bonding)
 * and converts them to and from a list of user data state entries. Each setter raises a
 * notification and then sets Exists to whether any request is true. The list constructor sets the
 * matching flag for each entry and then forces Exists on. ToProto turns each true flag into a
 * RESET entry, in a fixed order.
 */
using System.Collections.Generic;
using ELRONEX;


namespace Elronex.AlphaControl.Domain.Models.G1TagModels
{
    public class G1UserDataStateModel : ValidationChildModelBase
    {

        #region Properties

        private bool mResetTags;
        public bool ResetTags
        {
            get { return mResetTags; }
            set
            {
                if (mResetTags != value)
                {
                    mResetTags = value;
                    NotifyOfPropertyChange(() => ResetTags);
                    // Turning the last true flag off makes Exists false, so ToProto returns null
                    // from then on.
                    CheckExists();
                }
            }
        }

        private bool mResetConfig;
        public bool ResetConfig
        {
            get { return mResetConfig; }
            set
            {
                if (mResetConfig != value)
                {
                    mResetConfig = value;
                    NotifyOfPropertyChange(() => ResetConfig);
                    CheckExists();
                }
            }
        }

        private bool mResetOverhaul;
        public bool ResetOverhaul
        {
            get { return mResetOverhaul; }
            set
            {
                if (mResetOverhaul != value)
                {
                    mResetOverhaul = value;
                    NotifyOfPropertyChange(() => ResetOverhaul);
                    CheckExists();
                }
            }
        }

        private bool mResetBluetoothBonding;
        public bool ResetBluetoothBonding
        {
            get { return mResetBluetoothBonding; }
            set
            {
                if (mResetBluetoothBonding != value)
                {
                    mResetBluetoothBonding = value;
                    NotifyOfPropertyChange(() => ResetBluetoothBonding);
                    CheckExists();
                }
            }
        }
        #endregion Properties

        #region Constructor(s)

        public G1UserDataStateModel()
        {
        }

        public G1UserDataStateModel(IEnumerable<UserDataState> states)
        {
            foreach (var userState in states)
            {
                // Each flag becomes true only for a RESET change. A later entry for the same
                // resource overwrites an earlier one, and an entry with a resource that is not
                // listed here sets no flag.
                switch (userState.resource)
                {
                    case UserDataState.RESOURCE.USER_DATA_TAGS:
                        ResetTags = (userState.change == UserDataState.CHANGE.RESET);
                        break;
                    case UserDataState.RESOURCE.USER_DATA_CONFIG:
                        ResetConfig = (userState.change == UserDataState.CHANGE.RESET);
                        break;
                    case UserDataState.RESOURCE.USER_DATA_OVERHAUL:
                        ResetOverhaul = (userState.change == UserDataState.CHANGE.RESET);
                        break;
                    case UserDataState.RESOURCE.USER_DATA_BLUETOOTH_BONDING:
                        ResetBluetoothBonding = (userState.change == UserDataState.CHANGE.RESET);
                        break;
                }

                // Runs after the setter's own CheckExists call and overrides it. As a result, any
                // non-empty list leaves Exists true even when no flag ended up true, while an
                // empty list assigns nothing to Exists.
                Exists = true;
            }
        }

        #endregion Constructor(s)

        #region Private Methods
       
        private void CheckExists()
        {
            // True if at least one reset is requested. For example, with only ResetOverhaul true,
            // Exists is true.
            if (ResetConfig || ResetOverhaul || ResetTags || ResetBluetoothBonding)
            {
                Exists = true;
            }
            else
            {
                Exists = false;
            }
        }
        #endregion

        #region Protected Methods

        protected override void OnExistsChanged()
        {
            // Keeps the base class handling and then refreshes the bindings of all four flags.
            base.OnExistsChanged();
            NotifyOfPropertyChange(() => ResetTags);
            NotifyOfPropertyChange(() => ResetConfig);
            NotifyOfPropertyChange(() => ResetOverhaul);
            NotifyOfPropertyChange(() => ResetBluetoothBonding);
        }

        #endregion Protected Methods

        #region Public Methods

        public List<UserDataState> ToProto()
        {
            if (!Exists)
                return null;

            // Can be empty when Exists was forced on by the list constructor but no flag ended up
            // true.
            var list = new List<UserDataState>();
            // Entries are always added in the order tags, configuration, overhaul, Bluetooth
            // bonding, whatever order the source list had.
            if (ResetTags)
            {
                list.Add(new UserDataState { resource = UserDataState.RESOURCE.USER_DATA_TAGS, change = UserDataState.CHANGE.RESET });
            }
            if (ResetConfig)
            {
                list.Add(new UserDataState { resource = UserDataState.RESOURCE.USER_DATA_CONFIG, change = UserDataState.CHANGE.RESET });
            }
            if (ResetOverhaul)
            {
                list.Add(new UserDataState { resource = UserDataState.RESOURCE.USER_DATA_OVERHAUL, change = UserDataState.CHANGE.RESET });
            }
            if (ResetBluetoothBonding)
            {
                list.Add(new UserDataState { resource = UserDataState.RESOURCE.USER_DATA_BLUETOOTH_BONDING, change = UserDataState.CHANGE.RESET });
            }
            return list;
        }

        #endregion Public Methods
    }
}
