/*
 * Exposes a device view model whose only action forwards to the injected log opener to open the
 * log file.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public class M1ConnectToDeviceViewModel : IM1DeviceViewModel 
    {
        private readonly IOpenLog _openLog;

        public M1ConnectToDeviceViewModel(IOpenLog openLog)
        {
            _openLog = openLog;
        }

        public void OpenLog()
        {
            _openLog.OpenLogFile();
        }
    }
}
