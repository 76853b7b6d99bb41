/*
 * Reads a whole file at a path into a byte array.
 */
namespace Elronex.AlphaControl.Business_Infrastructure
{
    public interface IFileImpl
    {
        byte[] ReadAllBytes(string filePath);
    }
}
