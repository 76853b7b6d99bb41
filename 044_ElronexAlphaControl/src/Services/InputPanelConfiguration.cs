using System.Runtime.InteropServices;

namespace InputPanelConfigurationLib
{
    /// <summary>
    /// The Windows touch keyboard configuration (COM class of inputpanelconfiguration.idl); the
    /// methods stand in vtable order.
    /// </summary>
    [ComImport]
    [Guid("41C81592-514C-48BD-A22E-E6AF638521A6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInputPanelConfiguration
    {
        void EnableFocusTracking();
    }

    [ComImport]
    [Guid("2853ADD3-F096-4C63-A78F-7FA3EA837FB7")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InputPanelConfigurationClass
    {
    }

    [ComImport]
    [Guid("41C81592-514C-48BD-A22E-E6AF638521A6")]
    [CoClass(typeof(InputPanelConfigurationClass))]
    public interface InputPanelConfiguration : IInputPanelConfiguration
    {
    }
}
