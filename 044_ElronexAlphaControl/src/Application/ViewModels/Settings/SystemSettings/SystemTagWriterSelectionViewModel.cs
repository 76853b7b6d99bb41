/*
 * Lets the user choose which tag writer device the system uses, from a G1 choice and an SLS/M1
 * choice whose label depends on the license. The constructor reads the currently selected type
 * from the licensing service and keeps it as the saved baseline. It then builds the two-entry list
 * and preselects the entry matching that baseline. Changing the selection re-evaluates the save
 * guard, which is true whenever the selection differs from the baseline. Saving moves the baseline
 * to the selection and launches a separate process with the chosen type's name instead of
 * notifying the device directly.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Properties;
using Elronex.Library;
using Elronex.Library.Licensing;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.SystemSettings
{
    [Export(typeof(SystemTagWriterSelectionViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class SystemTagWriterSelectionViewModel : ViewModelBase
    {
        private BindableCollection<NamedDeviceTypes> tagWriterDeviceTypes;
        private NamedDeviceTypes? currentTagWriterDeviceType;
        /// <summary>
        /// Last saved type, compared with the selection by CanSaveTagWriterDeviceType and replaced
        /// by SaveTagWriterDeviceType once its guard passes.
        /// </summary>
        private DeviceTypes originalTagWriterDeviceType;
        private readonly string pageDescription;

#pragma warning disable 414
        private SystemTagWriterSelectionViewModel()
        {
            var licenseService = ServiceLocator.Instance.Resolve<ILicensingService>();
            var license        = ServiceLocator.Instance.Resolve<IAlphaControlLicense>();

            this.originalTagWriterDeviceType = licenseService.SelectedTagWriter(license);

            var slsAndM1 = LicensingService.SlsAndM1Licensed(license);
            // The same text is the label of the SLS/M1 list entry and the second argument of the
            // page description format.
            var slsAndM1Description = SlsAndM1Licensed(slsAndM1);

            this.pageDescription = string.Format(Resources.SettingsSystemTagWriterSelectionDescription, Resources.MainMenuItemG1TagWriterHeader, slsAndM1Description);

            this.TagWriterDeviceTypes = new BindableCollection<NamedDeviceTypes>
            {
                new NamedDeviceTypes { DeviceType = DeviceTypes.G1TagWriter, DeviceDescription = Resources.MainMenuItemG1TagWriterHeader },
                new NamedDeviceTypes { DeviceType = DeviceTypes.SlsAndM1TagWriter, DeviceDescription = slsAndM1Description }
            };
            // FirstOrDefault works on the non-nullable struct, so when no entry matches it yields
            // a default struct with a zero-valued DeviceType and a null description, not null.
            this.currentTagWriterDeviceType = this.TagWriterDeviceTypes.FirstOrDefault(tagWriterDeviceType => tagWriterDeviceType.DeviceType == this.originalTagWriterDeviceType);
        }
#pragma warning restore 414

        public string PageDescription
        {
            get { return this.pageDescription; }
        }

        /// <summary>
        /// Filled once in the constructor; the setter raises no change notification.
        /// </summary>
        public BindableCollection<NamedDeviceTypes> TagWriterDeviceTypes
        {
            get { return this.tagWriterDeviceTypes; }
            set { this.tagWriterDeviceTypes = value; }
        }

        public NamedDeviceTypes? CurrentTagWriterDeviceType
        {
            get { return this.currentTagWriterDeviceType; }
            // Both notifications are needed: the second makes Caliburn.Micro re-query the guard
            // that enables the SaveTagWriterDeviceType action.
            set 
            { 
                this.currentTagWriterDeviceType = value;
                this.NotifyOfPropertyChange(() => CurrentTagWriterDeviceType);
                this.NotifyOfPropertyChange(() => CanSaveTagWriterDeviceType);
            }
        }

        public bool CanSaveTagWriterDeviceType
        {
            // Lifted comparison on the nullable struct: with baseline G1TagWriter, selecting
            // SlsAndM1TagWriter gives true and selecting G1TagWriter again gives false.
            get { return this.currentTagWriterDeviceType?.DeviceType != this.originalTagWriterDeviceType; }
        }

        public void SaveTagWriterDeviceType()
        {
            if (this.CanSaveTagWriterDeviceType)
            {
                // The baseline is updated before the launch, so the guard turns false at once
                // whether or not the process starts.
                this.originalTagWriterDeviceType = this.currentTagWriterDeviceType.Value.DeviceType;
                this.NotifyOfPropertyChange(() => CanSaveTagWriterDeviceType);
                
                // As its a bit of a challenge to get the tagwriter device notifed of this change, its easier to just restart
                // the whole A2 - BUT the response is a little 'slower' than expected...
                try
                {
                    // The elevated instance stores the device type name, e.g. "G1TagWriter", and restarts the service.
                    Computer.RunAppWithArgs(Computer.ProcessStartInfoArgs.TagWriterSelection, this.originalTagWriterDeviceType.ToString());
                }
                catch (Exception ex)
                {
                    this.Logger.Fatal("SaveTagWriterDeviceType: Exception {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Builds the SLS/M1 label from the licensed combination: Both joins the M1 and SLS headers
        /// with " / ", the single cases use one header, and any other value gives "-".
        /// </summary>
        private string SlsAndM1Licensed(SlsAndM1Combinations slsAndM1Licensed)
        {
            switch (slsAndM1Licensed)
            {
                case SlsAndM1Combinations.Both:
                {
                    return string.Format("{0} / {1}", Resources.MainMenuItemM1TagWriterHeader, Resources.MainMenuItemSlsHeader);
                }
                case SlsAndM1Combinations.M1Only:
                {
                    return Resources.MainMenuItemM1TagWriterHeader;
                }
                case SlsAndM1Combinations.SlsOnly:
                {
                    return Resources.MainMenuItemSlsHeader;
                }
                default:
                {
                    return "-";
                }
            }
        }
    }

    /// <summary>
    /// Pairs a device type with its display label; because it is a struct, the selection field can
    /// hold it as a nullable value.
    /// </summary>
    public struct NamedDeviceTypes
    {
        public DeviceTypes DeviceType { get; set; }
        public string DeviceDescription { get; set; }
    }
}
