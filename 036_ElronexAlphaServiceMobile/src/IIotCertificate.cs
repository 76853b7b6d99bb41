/*
 * Saves the client certificate bytes, loads them back as an X509Certificate2, or deletes them.
 */
using System.Security.Cryptography.X509Certificates;

namespace Elronex.AlphaService.Mobile
{
    public interface IIotCertificate
    {
        void SaveToFile(byte[] data);
        X509Certificate2 LoadFromFile();

        void Delete();
    }
}
