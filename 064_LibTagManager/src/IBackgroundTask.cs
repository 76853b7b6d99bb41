using System;

namespace Lib.TagManager
{
    /// <summary>
    /// An interface for using one of the G1TagManager's background tasks.
    /// </summary>
    public interface IBackgroundTask
    {
        /// <summary>
        /// Raised once per Execute, with success or failure and a reason.
        /// </summary>
        event EventHandler<CompletedEventArgs> Completed;
        void Execute();
    }
}
