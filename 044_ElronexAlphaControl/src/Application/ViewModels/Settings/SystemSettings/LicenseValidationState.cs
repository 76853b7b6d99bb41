/*
 * Result of license validation: valid, a wrong name and key pair, or an outdated product version.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Settings.SystemSettings
{
    public enum LicenseValidationState
    {
        Valid,
        InvalidNameKeyCombination,
        DeprecatedProductVersion,
    }
}
