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
                return "END USER LICENSE AGREEMENT\n\n"
                       + "This program is licensed, not sold, for updating the firmware of GALAXY GX2 test stands. "
                       + "You may use it only with GX2 test stands you own or operate, and you may not copy, modify "
                       + "or distribute it except as permitted by ELRONEX.\n\n"
                       + "THE PROGRAM IS PROVIDED \"AS IS\", WITHOUT WARRANTY OF ANY KIND.\n\n"
                       + "Select Accept to agree to these terms. Select Decline to close the program.";
            }
        }
    }
}
