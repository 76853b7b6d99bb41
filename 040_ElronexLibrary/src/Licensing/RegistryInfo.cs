using System;
using System.Text;

namespace Elronex.Library.Licensing
{
    /// <summary>
    /// Licensee name and serial as kept in the registry. The data is one token (it is also passed
    /// on the command line of the elevated "register" run): Base64 of "serial;name".
    /// </summary>
    public class RegistryInfo
    {
        private const char Separator = ';';

        public string Name { get; set; }
        public string Serial { get; set; }

        public string GenerateRegistryData()
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes((Serial ?? string.Empty) + Separator + (Name ?? string.Empty)));
        }

        public void GetLicensingFromRegistryData(string data)
        {
            var text = Encoding.UTF8.GetString(Convert.FromBase64String(data));
            var index = text.IndexOf(Separator);
            if (index < 0)
            {
                throw new LicensingException("Invalid licence data in registry");
            }

            Serial = text.Substring(0, index);
            Name = text.Substring(index + 1);
        }
    }
}
