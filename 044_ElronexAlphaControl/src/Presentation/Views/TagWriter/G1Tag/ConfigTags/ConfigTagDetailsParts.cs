using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.ConfigTags
{
    // Sections of the configuration details view. The configuration model holds no data for them,
    // so each is an empty panel in its expander.
    public class HighDeviceAlarmView : UserControl
    {
    }

    public class CommachineRollcallView : UserControl
    {
    }

    public class DeviceFunctionsView : UserControl
    {
    }

    public class BluetoothPairingView : UserControl
    {
    }

    public class RequestMaintenanceWarningView : UserControl
    {
    }
}
