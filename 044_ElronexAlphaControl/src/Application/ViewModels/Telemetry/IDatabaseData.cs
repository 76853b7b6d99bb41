/*
 * Single save contract, with no arguments or result.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface IDatabaseData
    {
        void SaveData();
    }
}
