/*
 * Editor contract: SetData loads a base station, GetData returns the edited values for it, and
 * SaveData stores them.
 */
namespace Elronex.AlphaControl.Application.ViewModels.BaseStations
{
	public interface IBaseStationEditViewModel : INavigationChild
	{
		void SetData(IBaseStationDeviceViewModel baseStation);
		IBaseStationDeviceViewModel GetData(IBaseStationDeviceViewModel baseStation);
		void SaveData();
	}
}
