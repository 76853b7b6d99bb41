/*
 * Manages the PFX client certificate file used for the IoT connection. The path is recomputed on
 * every access from the current mobile settings and the location of the settings file. SaveToFile
 * writes raw bytes to that path, LoadFromFile opens the file with a fixed password, and Delete
 * removes it if it exists.
 */
using Elronex.AlphaService.Mobile;
using Elronex.Library;
using Elronex.Library.Settings;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Elronex.AlphaService.Addin.Mobile
{
    public class IotCertificate : IIotCertificate
    {
        private const string DEFAULT_FILENAME = "elronex-a2-iot.pfx";

        private const string PWD = "PFX_PASSWORD_PLACEHOLDER";

        private readonly IServiceLocator _serviceLocator;

        public IotCertificate(IServiceLocator serviceLocator)
        {
            _serviceLocator = serviceLocator;
        }

        public string FileName
        {
            get
            {
                // The settings are read fresh on each access, so a changed ClientCertificate value
                // takes effect without recreating this object.
                MobileSettings settings = LoadSettings(new MobileSettings());
                string path = Path.GetDirectoryName(_serviceLocator.Resolve<ISettings>().FileName);
                string relative = settings.ClientCertificate;
                if (string.IsNullOrWhiteSpace(relative))
                {
                    relative = DEFAULT_FILENAME;
                }

                // For example, a settings file in C:\svc with no ClientCertificate set gives
                // C:\svc\elronex-a2-iot.pfx. An absolute ClientCertificate value replaces the
                // directory entirely, because Path.Combine returns the second path when it is
                // rooted.
                return Path.Combine(path, relative);
            }
        }

        /// <summary>
        /// Stores PFX file
        /// </summary>
        public void SaveToFile(byte[] data)
        {
            // Write to pfx file
            File.WriteAllBytes(FileName, data);
        }

        public X509Certificate2 LoadFromFile()
        {
            try
            {
                // Callers only need to handle CryptographicException, whichever runtime reports
                // the failure.
                return new X509Certificate2(FileName, PWD);
            }
            catch (IOException ex)
            {
                // Mono reports a missing file as an IO error where .NET Framework throws CryptographicException.
                throw new CryptographicException(ex.Message, ex);
            }
        }

        public void Delete()
        {
            string pfxFileName = FileName;
            try
            {
                // Errors from the check or the delete, such as a locked file, are swallowed.
                // Delete therefore never throws because of the file system.
                if (File.Exists(pfxFileName))
                {
                    File.Delete(pfxFileName);
                }
            }
            catch
            {
            }
        }

        private MobileSettings LoadSettings(MobileSettings settings)
        {
            return _serviceLocator.Resolve<ISettings>().Read(settings);
        }
    }
}
