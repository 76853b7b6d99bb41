/*
 * Declares the shell's taskbar list COM interface and the flag enums that its progress and
 * thumbnail-button methods take. With these, a window can show progress, overlays and thumbnail
 * buttons on its taskbar button.
 */
using System;
using System.Runtime.InteropServices;

namespace Elronex.AlphaControl
{
    /// <summary>
    /// Progress state of a taskbar button (shobjidl.h).
    /// </summary>
    public enum TBPFLAG
    {
        /// <summary>
        /// The values come from the native header and reach native code unchanged, so they must
        /// keep these numbers.
        /// </summary>
        TBPF_NOPROGRESS = 0,
        TBPF_INDETERMINATE = 0x1,
        TBPF_NORMAL = 0x2,
        TBPF_ERROR = 0x4,
        TBPF_PAUSED = 0x8
    }

    /// <summary>
    /// Tells the shell which fields of a THUMBBUTTON to read. Bits are combined, e.g. THB_ICON |
    /// THB_TOOLTIP = 0x6.
    /// </summary>
    [Flags]
    public enum THUMBBUTTONMASK
    {
        THB_BITMAP = 0x1,
        THB_ICON = 0x2,
        THB_TOOLTIP = 0x4,
        THB_FLAGS = 0x8
    }

    [Flags]
    public enum THUMBBUTTONFLAGS
    {
        /// <summary>
        /// THBF_ENABLED is zero, so it means the absence of the other flags rather than a bit that
        /// can be tested.
        /// </summary>
        THBF_ENABLED = 0,
        THBF_DISABLED = 0x1,
        THBF_DISMISSONCLICK = 0x2,
        THBF_NOBACKGROUND = 0x4,
        THBF_HIDDEN = 0x8,
        THBF_NONINTERACTIVE = 0x10
    }

    /// <summary>
    /// The shell's taskbar list (COM, shobjidl.h); the methods stand in vtable order.
    /// </summary>
    [ComImport]
    [Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITaskbarList3
    {
        /// <summary>
        /// Calls are dispatched by vtable slot, so member order must match the native interface.
        /// HrInit is first, and the native interface expects it before any other call.
        /// </summary>
        void HrInit();
        void AddTab(IntPtr hwnd);
        void DeleteTab(IntPtr hwnd);
        void ActivateTab(IntPtr hwnd);
        void SetActiveAlt(IntPtr hwnd);
        void MarkFullscreenWindow(IntPtr hwnd, [MarshalAs(UnmanagedType.Bool)] bool fFullscreen);
        void SetProgressValue(IntPtr hwnd, ulong ullCompleted, ulong ullTotal);
        void SetProgressState(IntPtr hwnd, TBPFLAG tbpFlags);
        void RegisterTab(IntPtr hwndTab, IntPtr hwndMDI);
        void UnregisterTab(IntPtr hwndTab);
        void SetTabOrder(IntPtr hwndTab, IntPtr hwndInsertBefore);
        void SetTabActive(IntPtr hwndTab, IntPtr hwndMDI, uint dwReserved);
        /// <summary>
        /// cButtons gives the number of entries in the marshalled pButtons array.
        /// </summary>
        void ThumbBarAddButtons(IntPtr hwnd, uint cButtons, [MarshalAs(UnmanagedType.LPArray)] THUMBBUTTON[] pButtons);
        void ThumbBarUpdateButtons(IntPtr hwnd, uint cButtons, [MarshalAs(UnmanagedType.LPArray)] THUMBBUTTON[] pButtons);
        void ThumbBarSetImageList(IntPtr hwnd, IntPtr himl);
        void SetOverlayIcon(IntPtr hwnd, IntPtr hIcon, [MarshalAs(UnmanagedType.LPWStr)] string pszDescription);
        void SetThumbnailTooltip(IntPtr hwnd, [MarshalAs(UnmanagedType.LPWStr)] string pszTip);
        void SetThumbnailClip(IntPtr hwnd, IntPtr prcClip);
    }
}
