/*
 * Encodes a message by handing its first object to the surrogate matched for that object, which
 * writes the bytes into a memory stream.
 */
using Elronex.Device.Contracts;
using System.IO;
using System.Linq;

namespace Elronex.Device.AlphaBase
{
  public class Serializer : IMessageSerializer
  {
    private readonly SurrogateDictionary _surrogates;

    public Serializer(SurrogateDictionary surrogates)
    {
      _surrogates = surrogates;
    }

    #region IMessageSerializer Members

    public virtual byte[] ToArray(IMessage message)
    {    
      // Further objects are not written, and an empty object list makes First throw.
      var contents = ((Messages.AlphaBaseMessage)message).Objects.First();
      var surrogateItem = _surrogates.FindSurrogate(contents);
      using (var stream = new MemoryStream())
      {
        surrogateItem.Surrogate.Write(contents, stream);
        return stream.ToArray();
      }
    }

    #endregion
  }
}
