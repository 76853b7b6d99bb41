using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Elronex.AlphaService.G1.Bt
{
    [SuppressMessage("ReSharper", "InvertIf")]
    internal static class NativeMethods
    {
        /// <summary>
        ///Enables an application to inform the system that it is in use, thereby preventing the system from entering sleep or turning off
        ///the display while the application is running.
        /// </summary>
        /// <param name="esFlags">The thread's execution requirements.</param>
        /// <returns>If the function succeeds, the return value is the previous thread execution state.</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern ExecutionState SetThreadExecutionState(ExecutionState esFlags);

        /// <summary>
        /// Prevent Windows from sleeping
        /// </summary>
        public static void PreventSleep()
        {
            // https://msdn.microsoft.com/en-us/library/windows/desktop/aa373208(v=vs.85).aspx
            try
            {
                // ES_CONTINUOUS keeps these flags in force until another call replaces them, so
                // the system stays awake after this returns; AWAYMODE lets it appear asleep while
                // the service keeps running.
                SetThreadExecutionState(ExecutionState.ES_CONTINUOUS | ExecutionState.ES_SYSTEM_REQUIRED | ExecutionState.ES_AWAYMODE_REQUIRED);
            }
            catch (Exception e)
            {
                // A failed call is only written to the console and never stops the caller; the
                // previous state returned by the call is ignored.
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Allow Windows to sleep
        /// </summary>
        public static void AllowSleep()
        {
            // https://msdn.microsoft.com/en-us/library/windows/desktop/aa373208(v=vs.85).aspx
            SetThreadExecutionState(ExecutionState.ES_CONTINUOUS);
        }

        /// <summary>
        /// The values must match the Windows constants, since they are passed unchanged to kernel32
        /// and combined as bit flags.
        /// </summary>
        [Flags]
        private enum ExecutionState : uint
        {
            ES_AWAYMODE_REQUIRED = 0x00000040,
            /// <summary>
            /// Without this flag a call only resets the idle timer once instead of holding the
            /// state.
            /// </summary>
            ES_CONTINUOUS = 0x80000000,
            ES_DISPLAY_REQUIRED = 0x00000002,
            ES_SYSTEM_REQUIRED = 0x00000001,
        }
    }
}
