// Stand-in for Nevron's licensing classes (Nevron.System/Nevron.Presentation, not served):
// takes the key the program hands in; nothing here checks or unlocks anything.
namespace Nevron
{
    public class NLicense
    {
        public NLicense(string key)
        {
        }
    }

    public sealed class NLicenseManager
    {
        private static readonly NLicenseManager instance = new NLicenseManager();

        public static NLicenseManager Instance
        {
            get { return instance; }
        }

        public bool LockLicense { get; set; }

        public void SetLicense(NLicense license)
        {
        }
    }
}
