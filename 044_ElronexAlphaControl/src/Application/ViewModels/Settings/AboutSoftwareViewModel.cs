using Caliburn.Micro;

using Elronex.AlphaControl.ViewModels.SoftwareLicenses;
using Elronex.AlphaControl.Application.ViewModels.Settings;
using Elronex.AlphaControl.Domain;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Diagnostics;

using Elronex.AlphaControl.Application.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.Settings
{
    /// <summary>
    /// Represents viewmodel for the information about third-party plug-ins that are used in the application.
    /// </summary>
    [Export(typeof(AboutSoftwareViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    internal class AboutSoftwareViewModel : ViewModelBase
    {
        private readonly IAppPrincipal _principal;
        private readonly IEventAggregator _messenger;

        [ImportMany(typeof(ISoftwareLicense))]
        private ISoftwareLicense[] licenses;

        /// <summary>
        ///     Initializes a new instance of the <see cref="AboutSoftwareViewModel" /> class.
        /// </summary>
        /// <param name="principal">
        ///     The principal for retrieving role and permission information about the current user.
        /// </param>
        [ImportingConstructor]
        public AboutSoftwareViewModel(IAppPrincipal principal, IEventAggregator messenger)
        {
            _principal = principal;
            _messenger = messenger;
            InitializeAdditionalItems();
        }

        /// <summary>
        ///     Gets the plug-ins that are used in the application.
        /// </summary>
        /// <returns>
        ///     Returns the plug-ins that are used in the application.
        /// </returns>
        public IEnumerable<ISoftwareLicense> Licenses
        {
            // Sorted by licence type, then by name. This assumes composition has already filled
            // licenses.
            get { return licenses.OrderBy(x => x.LicenseType).ThenBy(x => x.Name); }
        }

        /// <summary>
        ///     Handles the hyperlink clicked event to open the link in the user's default internet browser.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        public void CallHyperlink(object sender)
        {
            ISoftwareLicense license = sender as ISoftwareLicense;
            if (license != null)
            {
                // Opens the link with the shell's default handler for it.
                Process.Start(new ProcessStartInfo(license.Link));
            }
        }

        public void Back()
        {
            // Goes back by building a new About screen rather than returning to an earlier one.
            var aboutViewModel = new AboutViewModel(_principal, _messenger);
            _messenger.Publish(new ShellSetActiveItem(aboutViewModel));
        }

        /// <summary>
        ///     Initializes the additional items to display on the view.
        /// </summary>
        private void InitializeAdditionalItems()
        {
            CompositionContainer container = new CompositionContainer(new AssemblyCatalog(Assembly.GetExecutingAssembly()));
            container.ComposeParts(this);
        }
    }
}
