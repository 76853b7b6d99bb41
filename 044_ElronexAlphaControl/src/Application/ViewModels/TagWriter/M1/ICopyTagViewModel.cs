namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    /// <summary>
    /// One step of the M1 copy tag task (read in, write back, finished).
    /// </summary>
    public interface ICopyTagViewModel : IM1TagDetailsViewModel
    {
    }
}
