namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    /// <summary>
    /// The view model of the M1 erase tag task.
    /// </summary>
    public interface IEraseTagViewModel : IM1TagDetailsViewModel
    {
    }
}
