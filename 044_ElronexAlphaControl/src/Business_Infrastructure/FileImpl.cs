/*
 * Reads a whole file into a byte array through IFileImpl by delegating to File.ReadAllBytes.
 */
using System.IO;

namespace Elronex.AlphaControl.Business_Infrastructure
{
  public class FileImpl : IFileImpl
  {
    public byte[] ReadAllBytes(string filePath)
    {
      return File.ReadAllBytes(filePath);
    }
  }
}
