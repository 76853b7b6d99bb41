/*
 * Backs the about screen. It reads the product name and version from this assembly's metadata and
 * the licence text from the licence resolved through the service locator. The static version
 * members are usable without an instance. Back and ShowLicenses navigate by publishing messages to
 * the shell, and CopyToClipboard joins product, version, licence and OS version into one text.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Domain;
using Elronex.Library;
using Elronex.Library.Licensing;

namespace Elronex.AlphaControl.Application.ViewModels.Settings
{
    /// <summary>
    /// The about screen: program version and licence, the software licences list and a copy of
    /// both for support. It also owns the program version the licensing and the updater compare.
    /// </summary>
    public class AboutViewModel : ViewModelBase
    {
        private readonly IAppPrincipal _principal;
        private readonly IEventAggregator _messenger;

        public AboutViewModel(IAppPrincipal principal, IEventAggregator messenger)
        {
            _principal = principal;
            _messenger = messenger;
            DisplayName = Properties.Resources.AboutHeader;
        }

        public static Version CurrentVersion
        {
            // Taken from the assembly that contains this class, so it follows that assembly's
            // version attribute.
            get { return typeof(AboutViewModel).Assembly.GetName().Version; }
        }

        public static string CurrentVersionAsString()
        {
            return VersionAsString(CurrentVersion);
        }

        /// <summary>
        /// Major.minor.build; a missing version gives an empty text.
        /// </summary>
        public static string VersionAsString(Version version)
        {
            return version == null ? string.Empty : version.ToString(3);
        }

        public string Version
        {
            get { return CurrentVersionAsString(); }
        }

        public string Product
        {
            get
            {
                // Falls back to the assembly's simple name when the assembly carries no product
                // attribute.
                var attribute = (AssemblyProductAttribute)Attribute.GetCustomAttribute(typeof(AboutViewModel).Assembly, typeof(AssemblyProductAttribute));
                return attribute != null ? attribute.Product : typeof(AboutViewModel).Assembly.GetName().Name;
            }
        }

        public string LicenseText
        {
            get
            {
                // Resolved again on each read, so the text follows licence changes; with no
                // registered licence the text is empty.
                var license = ServiceLocator.Instance.Resolve<IAlphaControlLicense>();
                if (license == null)
                {
                    return string.Empty;
                }

                // A licence with a type shows its name and type; a licence without a type shows
                // the evaluation text with the days left.
                return license.LicenseType.HasValue
                    ? string.Format("{0} {1}", license.Name, license.LicenseType)
                    : string.Format(Properties.Resources.LicensingEvaluationDaysLeft, license.DaysLeft);
            }
        }

        public void Back()
        {
            _messenger.Publish(new GoBackMessage());
        }

        public void ShowLicenses()
        {
            // Each call builds a new software licences screen and asks the shell to make it
            // active.
            _messenger.Publish(new ShellSetActiveItem(new AboutSoftwareViewModel(_principal, _messenger)));
        }

        public void CopyToClipboard()
        {
            var text = new StringBuilder();
            text.AppendLine(string.Format("{0} {1}", Product, Version));
            text.AppendLine(LicenseText);
            text.AppendLine(Environment.OSVersion.ToString());
            // WPF's Clipboard needs the UI thread, which is where this action runs from the view.
            Clipboard.SetText(text.ToString());
        }
    }
}
