/*
 * Device view whose only action opens the log file through the IOpenLog given at construction.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth
{
    /// <summary>
    /// Class G1ConnectToDeviceViewModel
    /// </summary>
    public class G1ConnectToDeviceViewModel : IG1DeviceViewModel
    {
        private readonly IOpenLog _openLog;

        public G1ConnectToDeviceViewModel(IOpenLog openLog)
        {
            _openLog = openLog;
        }

        public void OpenLog()
        {
            _openLog.OpenLogFile();
        }
    }
}
