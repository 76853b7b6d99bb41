using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
	public interface IM1ConfigDetailsViewModel
    {
		/// <summary>
		/// Command guards; CanWriteChanged must be raised when CanWrite changes.
		/// </summary>
		bool CanWrite { get; }
		bool CanAdd { get; }
		bool CanEdit { get; }
	    bool CanReset { get; }
		bool CanSave { get; }
	    /// <summary>
		/// Updates all controls in the view to display default stuff.
		/// </summary>
		void CreateNew();

		/// <summary>
		/// Saves the edited Config.
		/// </summary>
		void Save();

		void Edit();

		/// <summary>
		/// Resets the values to their defaults.
		/// </summary>
		void ResetToDefaults();
		/// <summary>
		/// The config currently shown.
		/// </summary>
		M1ConfigModel Config { get; }
		event System.EventHandler<CanWriteEventArgs> CanWriteChanged;
    }
}
