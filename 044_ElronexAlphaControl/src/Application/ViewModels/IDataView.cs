namespace Elronex.AlphaControl.Application.ViewModels
{
    /// <summary>
    /// If a data view has a (slow) method for resetting its controls, it should expose this interface.
    /// </summary>
    internal interface IDataView
    {
        /// <summary>
        /// Resets any controls in the view that can be filled by database objects.
        /// </summary>
        void ResetControls();
    }
}
