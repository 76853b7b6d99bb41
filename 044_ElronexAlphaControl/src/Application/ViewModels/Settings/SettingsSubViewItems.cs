/*
 * Lists the settings pages for the settings menu, each with its group, its page and a factory for
 * its view model. The class is exported to MEF with a NonShared policy, so each import gets its
 * own instance. Items is an iterator: every enumeration builds new item objects, and no view model
 * is made until GetView is called on an item. Most pages are resolved from the container, while
 * the five list pages are built directly around AlphaControlListSettingsBaseViewModel with their
 * list kind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl;
using Elronex.AlphaControl.Application.ViewModels.Settings.General;
using Elronex.AlphaControl.Application.ViewModels.Settings.SystemSettings;
using Elronex.AlphaControl.Application.ViewModels.Settings.UserAdministration;

namespace Elronex.AlphaControl.Application.ViewModels.Settings
{
    /// <summary>
    /// The settings pages the settings menu offers: each page's group and the view model shown for it,
    /// made when the page is opened.
    /// </summary>
    [Export(typeof(ISettingsSubViewItems))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SettingsSubViewItems : ISettingsSubViewItems
    {
        /// <summary>
        /// Items come out in the order of the yields below; the seventeen pages fall into the User,
        /// AlphaControl, General and System groups.
        /// </summary>
        public IEnumerable<ISettingsSubViewItem> Items
        {
            get
            {
                // Each factory is a lambda, so IoC.Get runs only when the page is opened.
                yield return new SettingsSubViewItem(SettingMenuGroup.User, SettingMenuPage.MyAccount, () => IoC.Get<MyAccountViewModel>());
                yield return new SettingsSubViewItem(SettingMenuGroup.User, SettingMenuPage.Users, () => IoC.Get<UsersViewModel>());
                yield return new SettingsSubViewItem(SettingMenuGroup.AlphaControl, SettingMenuPage.AlphaControlCommon, () => IoC.Get<AlphaControlCommonViewModel>());
                yield return new SettingsSubViewItem(SettingMenuGroup.AlphaControl, SettingMenuPage.AlphaControlCylinderDefaults, () => IoC.Get<AlphaControlCylinderDefaultsViewModel>());
                yield return new SettingsSubViewItem(SettingMenuGroup.AlphaControl, SettingMenuPage.AlphaControlGasDefaults, () => IoC.Get<AlphaControlGasDefaultsViewModel>());
                yield return new SettingsSubViewItem(SettingMenuGroup.AlphaControl, SettingMenuPage.AlphaControlAlarmSettings, () => IoC.Get<AlphaControlAlarmSettingsViewModel>());
                yield return new SettingsSubViewItem(SettingMenuGroup.AlphaControl, SettingMenuPage.AlphaControlAltairSettings, () => IoC.Get<AlphaControlAltairSettingsViewModel>());
                // The list pages share one view model class, told apart only by the list kind
                // passed in, so they are built here instead of resolved by type.
                yield return new SettingsSubViewItem(SettingMenuGroup.AlphaControl, SettingMenuPage.AlphaControlTeamSettings, () => ListSettings(ListSettingType.Teams));
                yield return new SettingsSubViewItem(SettingMenuGroup.AlphaControl, SettingMenuPage.AlphaControlOrderSettings, () => ListSettings(ListSettingType.Orders));
                yield return new SettingsSubViewItem(SettingMenuGroup.AlphaControl, SettingMenuPage.AlphaControlLevelSettings, () => ListSettings(ListSettingType.Levels));
                yield return new SettingsSubViewItem(SettingMenuGroup.AlphaControl, SettingMenuPage.AlphaControlSectorSettings, () => ListSettings(ListSettingType.Sectors));
                yield return new SettingsSubViewItem(SettingMenuGroup.AlphaControl, SettingMenuPage.AlphaControlPeopleSettings, () => ListSettings(ListSettingType.People));
                yield return new SettingsSubViewItem(SettingMenuGroup.AlphaControl, SettingMenuPage.AlphaControlKeywordsSettings, () => IoC.Get<AlphaControlKeywordSettingsViewModel>());
                // The General group holds a single page.
                yield return new SettingsSubViewItem(SettingMenuGroup.General, SettingMenuPage.GeneralCommonSettings, () => IoC.Get<GeneralCommonSettingsViewModel>());
                // The System group: service, licence and remote support pages.
                yield return new SettingsSubViewItem(SettingMenuGroup.System, SettingMenuPage.SystemService, () => IoC.Get<SystemServiceViewModel>());
                yield return new SettingsSubViewItem(SettingMenuGroup.System, SettingMenuPage.SystemLicense, () => IoC.Get<SystemLicenseViewModel>());
                yield return new SettingsSubViewItem(SettingMenuGroup.System, SettingMenuPage.SystemTeamviewer, () => IoC.Get<SystemTeamviewerViewModel>());
            }
        }

        /// <summary>
        /// A list page opens filled, as the keyword page does.
        /// </summary>
        private static object ListSettings(ListSettingType listSettingType)
        {
            // A new instance for every opening, so a list page never keeps edits from an earlier
            // visit.
            var viewModel = new AlphaControlListSettingsBaseViewModel(listSettingType);
            // Loads the entries before the page is shown.
            viewModel.ReloadDataCollection();
            return viewModel;
        }

        private sealed class SettingsSubViewItem : ISettingsSubViewItem
        {
            /// <summary>
            /// The factory given by Items; called once per GetView.
            /// </summary>
            private readonly Func<object> _createView;

            public SettingsSubViewItem(SettingMenuGroup group, SettingMenuPage page, Func<object> createView)
            {
                Group = group;
                Page = page;
                _createView = createView;
            }

            public SettingMenuGroup Group { get; private set; }

            public SettingMenuPage Page { get; private set; }

            /// <summary>
            /// Runs the factory on each call; for the pages resolved from the container, whether
            /// that returns a new view model depends on how the container registered it.
            /// </summary>
            public object GetView()
            {
                return _createView();
            }
        }
    }
}
