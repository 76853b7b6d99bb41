namespace Elronex.Device.G1.Bt.Messages
{
    /// <summary> Operation status </summary>
    public enum OperationStatus
    {
        /// <summary>
        /// On the wire, None (0) is also what an unset status field reads as, so the two cannot be
        /// told apart.
        /// </summary>
        None = 0,
        Passed = 1,
        TimedOut = 2,
        Failed = 3,
        Cancelled = 4,
        InProgress = 5,
        CouldNotConnect = 6,
        /// <summary> Has warnings.  Partial success </summary>
        PassedWithWarnings = 7,
        Success = Passed, Error = Failed, Timeout = TimedOut,
        // Names the G1 firmware updater (042) sets.
        OperationStatus_Success = Passed, OperationStatus_Failed = Failed, OperationStatus_Aborted = Failed,
        OperationStatus_Inprogress = InProgress, OperationStatus_Cancelled = Cancelled, OperationStatus_Rejected = PassedWithWarnings
    }
}
