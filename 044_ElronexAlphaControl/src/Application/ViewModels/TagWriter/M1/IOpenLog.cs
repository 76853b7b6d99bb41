/*
 * Single-method contract for opening a log file.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IOpenLog
    {
        void OpenLogFile();
    }
}
