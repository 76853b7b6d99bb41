namespace Elronex.AlphaControl.Reports.Domain.Enums
{
    /// <summary>
    /// Abstraction of the amount of data which is obtained for a report.
    /// Discriminates which data is obtained for a report.
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// Just used to deactivate the ability to print
        /// </summary>
        Deactivated = 0,

        /// <summary>
        /// Report on a defined period with n alpha-scouts.
        /// </summary>
        IncidentReport = 1,

        /// <summary>
        /// Report on all logins of a user with all time of usage and usage durations.
        /// </summary>
        UserReport = 2,

        /// <summary>
        /// Values are explicit numbers, so reordering the members does not change them. Keep
        /// existing numbers fixed.
        /// </summary>
        AlphaLink = 3,

        IcmLink = 4,
    }
}
