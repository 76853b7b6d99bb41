/*
 * Lists the outcomes of an operation as codes 0 to 7, plus alias names that reuse those codes.
 */
namespace Elronex.Device.M1.Bt.Messages
{
    /// <summary>Operation status</summary>
    public enum OperationStatus
    {
        None = 0,
        Passed = 1,
        TimedOut = 2,
        Failed = 3,
        Cancelled = 4,
        InProgress = 5,
        CouldNotConnect = 6,
        PassedWithWarnings = 7,
        // Names the M1 module manager (061) sets.
        Success = Passed, Failure = Failed, Error = Failed,
        /// <summary>
        /// Failure, Error, kFailed, kError and kInterrupted all equal Failed, so the value alone
        /// cannot tell them apart.
        /// </summary>
        kCompleted = Passed, kFailed = Failed, kError = Failed, kInterrupted = Failed, kExecutingStatus = InProgress, kPending = None,
    }
}
