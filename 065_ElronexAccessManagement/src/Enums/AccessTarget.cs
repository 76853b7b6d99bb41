/*
 * Names three access targets: module, application and report.
 */
namespace Elronex.AccessManagement.Enums
{
    public enum AccessTarget
    {
        Module,
        Application,
        Report

    }
}
