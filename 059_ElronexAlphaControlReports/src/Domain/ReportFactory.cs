/*
 * Declares the ReportFactory class, which has no members.
 */
namespace Elronex.AlphaControl.Reports.Domain
{
    public class ReportFactory
    {
    }
}
