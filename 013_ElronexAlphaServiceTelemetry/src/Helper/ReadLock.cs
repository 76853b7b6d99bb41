using System;
using System.Threading;

namespace Elronex.AlphaService.Telemetry.Helper
{
    /// <summary>
    /// Locking context for read-only lock in a using() block.
    /// </summary>
    public class ReadLock : IReadLock, IDisposable
    {
        /// <summary>
        /// Acquire always hands out this inner instance, and only it holds the lock, so the outer
        /// instance's Dispose does nothing.
        /// </summary>
        private readonly ReadLock _instance;        // Singleton instance member.
        private ReaderWriterLockSlim _lock;         // The ReaderWriterLockSlim instance withn this lock instance.
        private readonly bool _isSubInstance;       // A flag indicating if this instance is the base instance or a sub instance.
        /// <summary>
        /// Static and shared by every ReadLock; changing it between Acquire and Dispose leaves the
        /// lock entered or exits one never entered.
        /// </summary>
        private static bool _useLocking = true;     // Flag that sets locking to on or off, default is on.

        #region ctors

        /// <summary>
        /// Private constructor..
        /// </summary>
        /// <param name="lockSlim">The ReaderWriterLockSlim.</param>
        /// <param name="isSubInstance">if set to <c>true</c> this instance is a sub instance.</param>
        ReadLock(ReaderWriterLockSlim lockSlim, bool isSubInstance)
        {
            _lock = lockSlim;
            _isSubInstance = isSubInstance;
        }

        /// <summary>
        /// Constructor that sets the base instance.  This constructor should only be called once.
        /// </summary>
        /// <param name="lockSlim">The ReaderWriterLockSlim.</param>
        public ReadLock(ReaderWriterLockSlim lockSlim)
        {
            // The outer object keeps no lock of its own; all work goes through this inner
            // instance.
            _instance = new ReadLock(lockSlim, true);  // Only one instance can be created.
        }

        #endregion // ctors

        #region Methods

        /// <summary>
        /// Access the lock and enter locking for read access.
        /// </summary>
        /// <returns>An instance of this lock object.</returns>
        public IDisposable Acquire()
        {
            if (UseLocking)
            {
                // Takes an upgradeable read lock, so only one such reader holds it at a time and
                // it can later take the write lock.
                _instance._lock.EnterUpgradeableReadLock();
            }
            return _instance;
        }

        /// <summary>
        /// Disposes the lock.
        /// </summary>
        public void Dispose()
        {
            if (UseLocking)
            {
                if (_lock != null)
                {
                    // Must run on the thread that acquired, as ReaderWriterLockSlim requires.
                    _lock.ExitUpgradeableReadLock();
                }
            }
        }
        #endregion // Methods

        /// <summary>
        /// Gets or sets a value indicating whether to use locking.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use locking]; otherwise, <c>false</c>.
        /// </value>
        public static bool UseLocking { get { return _useLocking; } set { _useLocking = value; } }
    }
}
