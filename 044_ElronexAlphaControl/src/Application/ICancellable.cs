namespace Elronex.AlphaControl.Application
{
    /// <summary>
    /// A running job the user can cancel.
    /// </summary>
    public interface ICancellable
    {
        void Cancel();

        bool IsCancelled();
    }
}
