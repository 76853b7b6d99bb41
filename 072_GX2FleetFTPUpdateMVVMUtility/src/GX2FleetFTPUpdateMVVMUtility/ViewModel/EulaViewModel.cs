namespace GX2FleetFTPUpdateMVVMUtility.ViewModel
{
    using GalaSoft.MvvmLight;

    /// <summary>
    /// Text of the licence agreement the EulaWindow shows before the updater may be used.
    /// </summary>
    public class EulaViewModel : ViewModelBase
    {
        public string Title
        {
            get
            {
                return "GALAXY® GX2 Firmware Updater - License Agreement";
            }
        }

        public string EulaText
        {
            get
            {
                // The agreement's text is not part of this code base.
                return "EULA_TEXT_PLACEHOLDER";
            }
        }
    }
}
