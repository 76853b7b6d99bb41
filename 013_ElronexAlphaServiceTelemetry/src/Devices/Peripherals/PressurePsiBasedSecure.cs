/*
 * Wraps every Bar and Psi get and set of a psi-based pressure in a ReaderWriterLockSlim supplied
 * from outside, so several pressures can share their owner's lock.
 */
namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
    using System.Threading;
    using Elronex.Device.AlphaBase.Messages;

    public class PressurePsiBasedSecure : PressurePsiBased
    {
        /// <summary>
        /// The lock is borrowed: this class never disposes it, and a null lock throws on first
        /// access.
        /// </summary>
        private readonly ReaderWriterLockSlim _lockSlim;

        public PressurePsiBasedSecure(ReaderWriterLockSlim lockSlim)
        {
            _lockSlim = lockSlim;
        }

        public override double Bar
        {
            get
            {
                // Reads take the shared read lock and writes take the write lock. The finally
                // block releases the lock even when the base accessor throws. Entering again on a
                // thread that already holds the lock throws unless the lock allows recursion.
                _lockSlim.EnterReadLock();
                try
                {
                    return base.Bar;
                }
                finally
                {
                    _lockSlim.ExitReadLock();
                }
            }

            set
            {
                _lockSlim.EnterWriteLock();
                try
                {
                    base.Bar = value;
                }
                finally
                {
                    _lockSlim.ExitWriteLock();
                }
            }
        }

        public override double Psi
        {
            get
            {
                _lockSlim.EnterReadLock();
                try
                {
                    return base.Psi;
                }
                finally
                {
                    _lockSlim.ExitReadLock();
                }
            }

            set
            {
                _lockSlim.EnterWriteLock();
                try
                {
                    base.Psi = value;
                }
                finally
                {
                    _lockSlim.ExitWriteLock();
                }
            }
        }
    }
}
