namespace GX2FleetFTPUpdateMVVMUtility
{
    using System.Windows;

    /// <summary>
    /// The updater's one screen, bound to GX2FtpUpdateViewModel.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
