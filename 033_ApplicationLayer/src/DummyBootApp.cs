/*
 * Simulates a firmware update with no device. StartBootProc starts a dedicated thread that yields
 * in a loop and signals completion after a set number of passes. This lets callers exercise
 * waiting, cancelling and disposing. The class keeps its own reset event, returned instead of the
 * base WaitHandle, and its own disposed flag. SetConstraints stores nothing.
 */
using System;
using System.Threading;
using Bootloader;
using Bootloader.WireTypes;

namespace ApplicationLayer
{
    public class DummyBootApp : BootApp, IDisposable
    {
        private readonly ManualResetEvent resetEvent = new ManualResetEvent(false);
        private readonly int iterations;
        private bool cancelled;
        private bool disposed;

        public DummyBootApp(int iterations)
        {
            this.iterations = iterations;

        }

        public override void SetConstraints(TargetVersion targetVersion, ApplicationVersion applicationVersion, FirmwareStream firmwareStream, int retryLimit, bool relaxed)
        {
            //no need to do anything
        }

        public override ManualResetEvent StartBootProc()
        {
            var thread = new Thread(DoDummyBoot);
            thread.Start();

            return resetEvent;
        }

        private void DoDummyBoot()
        {
            try
            {
                // Counting starts at 1, so iterations of 3 gives two yields before Completed is
                // set on the third pass, and a value of 1 or less completes at once. Both flags
                // are rechecked before each pass.
                for (var i = 1; !disposed && !cancelled; i++)
                {
                    if (i >= iterations)
                    {
                        Completed = true;
                        resetEvent.Set();
                        break;
                    }
                    Thread.Yield();
                }
                // Cancelling releases the waiter with Completed left false. If Dispose ended the
                // loop, Dispose has already set the event.
                if (cancelled)
                    resetEvent.Set();
            }
            catch (ObjectDisposedException)
            {
                // Dispose closed the event while this thread ran; it set it first, so the waiter is
                // released.
            }
        }

        /// <summary>
        /// Only raises the flag the loop polls, since SetConstraints here builds no template to
        /// cancel.
        /// </summary>
        public override void Cancel()
        {
            cancelled = true;            
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    resetEvent.Set();
                    resetEvent.Close();
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
