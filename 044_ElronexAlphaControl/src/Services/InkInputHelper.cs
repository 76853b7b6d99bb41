using System;
using System.Collections;
using System.Reflection;
using System.Windows.Input;

namespace Elronex.AlphaControl.Services
{
    /// <summary>
    /// Turns off WPF's own tablet (stylus) support, so touch input reaches the window as mouse
    /// input and the Windows touch keyboard is used instead of the WPF one.
    /// </summary>
    public static class InkInputHelper
    {
        public static void DisableWPFTabletSupport()
        {
            TabletDeviceCollection devices = Tablet.TabletDevices;
            if (devices.Count == 0)
            {
                return;
            }

            // WPF offers no call for this: each tablet device is removed from the stylus logic the
            // way WPF itself does when a device goes away.
            Type inputManagerType = typeof(InputManager);
            object stylusLogic = inputManagerType.InvokeMember("StylusLogic",
                BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.NonPublic,
                null, InputManager.Current, null);
            if (stylusLogic == null)
            {
                return;
            }

            Type stylusLogicType = stylusLogic.GetType();
            while (devices.Count > 0)
            {
                stylusLogicType.InvokeMember("OnTabletRemoved",
                    BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic,
                    null, stylusLogic, new object[] { (uint)0 });
            }
        }
    }
}
