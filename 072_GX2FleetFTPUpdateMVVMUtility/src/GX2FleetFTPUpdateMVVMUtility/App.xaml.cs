namespace GX2FleetFTPUpdateMVVMUtility
{
    using System.Windows;

    /// <summary>
    /// The firmware updater program; it opens MainWindow, whose view model first asks for the licence agreement.
    /// </summary>
    public partial class App : Application
    {
    }
}
