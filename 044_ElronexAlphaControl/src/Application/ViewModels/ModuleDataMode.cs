using Elronex.Theme.Properties;

namespace Elronex.AlphaControl.Application.ViewModels
{
    /// <summary>
    /// Describes the current state of the module data view.
    /// </summary>
    public enum ModuleDataMode
    {
        /// <summary>
        /// No record is being created or edited.
        /// </summary>
        Nothing,

        NewRecord,

        EditRecord
    }
}
