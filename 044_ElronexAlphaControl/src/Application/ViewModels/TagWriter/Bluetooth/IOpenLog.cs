/*
 * Lets a caller ask for the log file to be opened.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth
{
    public interface IOpenLog
    {
        void OpenLogFile();
    }
}
