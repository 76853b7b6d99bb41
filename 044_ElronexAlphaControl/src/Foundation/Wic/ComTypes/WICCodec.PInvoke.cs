// WIC failures are return codes and thus we have to use DllImport over SafeNativeMethods.
#pragma warning disable 618

namespace Elronex.AlphaControl.Foundation.Wic.ComTypes
{
    // Disable warning for Missing XML comment in non-public code
    #pragma warning disable 1591

    using System;
    using System.Runtime.InteropServices;

    using SecurityCritical = System.Security.SecurityCriticalAttribute;
    using SuppressUnmanagedCodeSecurity = System.Security.SuppressUnmanagedCodeSecurityAttribute;

    internal static partial class WICCodec
    {
        #region COM functions

        /// <summary>
        /// Returns an HRESULT; ppICodecFactory is a raw COM pointer that the caller must release.
        /// </summary>
        [DllImport("WindowsCodecs.dll", EntryPoint = "WICCreateImagingFactory_Proxy")]
        public static extern int CreateImagingFactory(
            uint SDKVersion,
            out IntPtr ppICodecFactory);
                
        #endregion
    }
}
