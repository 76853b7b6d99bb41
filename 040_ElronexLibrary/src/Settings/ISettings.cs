/*
 * Declares reading, merging and writing settings objects through a named file.
 */
namespace Elronex.Library.Settings
{
    public interface ISettings
    {
        string FileName { get; }
        T Read<T>(T settings);
        T Merge<T>(T settings);
        void Write(object settings);
        void Invalidate();
    }
}
