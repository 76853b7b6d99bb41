/*
 * Wraps the Windows SetThreadExecutionState call, which keeps the system, including away mode,
 * from sleeping during long work and lifts that request again afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace Elronex.AlphaService.M1.Bt
{
    internal static class NativeMethods
    {
        [FlagsAttribute]
        private enum ExecutionState : uint
        {
            ES_AWAYMODE_REQUIRED = 0x00000040,
            ES_CONTINUOUS = 0x80000000,
            ES_DISPLAY_REQUIRED = 0x00000002,
            ES_SYSTEM_REQUIRED = 0x00000001
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern ExecutionState SetThreadExecutionState(ExecutionState esFlags);

        public static void PreventSleep()
        {
            try
            {
                // ES_CONTINUOUS keeps the requested state in force until a later call replaces it;
                // the returned previous state is ignored.
                SetThreadExecutionState(ExecutionState.ES_CONTINUOUS | ExecutionState.ES_SYSTEM_REQUIRED | ExecutionState.ES_AWAYMODE_REQUIRED);
            }
            catch (Exception ex)
            {
                // Failures such as a DllNotFoundException where kernel32 is absent are written to
                // the console and not rethrown; AllowSleep has no such guard.
                Console.WriteLine(ex);
            }
        }

        public static void AllowSleep()
        {
            // ES_CONTINUOUS on its own clears the system and away-mode requests that PreventSleep
            // set.
            SetThreadExecutionState(ExecutionState.ES_CONTINUOUS);
        }
    }
}
