/*
 * Navigation child that edits a base station. SetData takes the station, the original and current
 * computer names and the current station name.
 */
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface IBaseStationEditViewModel : INavigationChild
    {
        void SetData(IBaseStation baseStation, string originalComputerName, string currentComputerName, string currentBaseStationName);
        /// <summary>
        /// Takes a station and returns one; SaveData takes nothing.
        /// </summary>
        IBaseStation GetData(IBaseStation baseStation);
        void SaveData();
    }
}
