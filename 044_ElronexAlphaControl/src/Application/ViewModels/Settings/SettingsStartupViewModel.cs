using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Settings
{
	/// <summary>
	/// ViewModel of view "SettingsStartup"
	/// </summary>
	[Export(typeof(SettingsStartupViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class SettingsStartupViewModel : ViewModelBase
	{
	}
}
