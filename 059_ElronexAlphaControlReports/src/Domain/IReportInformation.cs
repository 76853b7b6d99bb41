/*
 * Exposes read-only customer organisation and user display name strings for reports.
 */
namespace Elronex.AlphaControl.Reports.Domain
{
    public interface IReportInformation
    {
        string CustomerOrganisation { get; }
        string UserDisplayName { get; }
    }
}
