namespace Elronex.Stellar.Primitives
{
    /// <summary>
    /// Many settings are bools, but implemented as smaller base types, such as bytes. This helper class makes converting the states
    /// into real bools. 
    /// NOTE: The configuration for the stellar direct is the reverse, it uses the # 1 as false, and the # 0 as true.
    ///       Use that conversion listed here as the 'Is Not Active'
    /// </summary>
    public enum OptionState
    {
        /// <summary>
        /// Its default because the bit will usually be allocated somewhere, and zero will just mean nothing has been set.
        /// This prevents confusion by the bit being allocated but never set to anything.
        /// </summary>
        [System.ComponentModel.Description("resInactive")]
        Default = 0,

        Inactive = 0,

        Deactive = 0,

        /// <summary>
        /// Normally active state controls positive value - ie: High Response, BuzzerAlarm's, etc...
        /// </summary>
        [System.ComponentModel.Description("resActive")]
        Active = 1,

        /// <summary>
        /// Normal inactive state.
        /// </summary>
        InActive = 2,

        /// <summary>
        /// Unlike Inactive and Active, this one has no Description.
        /// </summary>
        Unavailable = 2,
    }

    /// <summary>
    /// NOTE: Converts from the 3510 normally true states to normal true/false for the front end.
    /// </summary>
    public static class OptionStateHelper
    {
        /// <summary>
        /// Only Active reads true; Default and InActive both read false.
        /// </summary>
        public static bool GetBool(this OptionState option)
        {
            return option == OptionState.Active;
        }

        /// <summary>
        /// false maps to Default, not InActive, so InActive never survives a trip through GetBool
        /// and back.
        /// </summary>
        public static OptionState FromBool(this bool option)
        {
            return option ? OptionState.Active : OptionState.Default;
        }
    }
}
