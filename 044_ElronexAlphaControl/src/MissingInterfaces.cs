// Interfaces the view models and services implement and their callers use through, declared where the callers
// look for them; their members are the ones the callers use.

namespace Elronex.AlphaControl.Application
{
    /// <summary>
    /// Called with one Icm and one property change notification from it, whose args carry the
    /// changed property's name.
    /// </summary>
    public interface IPropertyGroupDescription
    {
        bool IsInvalid(Elronex.AlphaService.Telemetry.Devices.IIcm icm, System.ComponentModel.PropertyChangedEventArgs args);
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.Cloud
{
    /// <summary>
    /// As a Caliburn.Micro IResult, a coroutine can yield it and resumes once it raises Completed.
    /// Through IDisposable, its owner can release it when done.
    /// </summary>
    public interface ICloudConnectionRegisterRoutine : Caliburn.Micro.IResult, System.IDisposable
    {
        /// <summary>
        /// Outcome of the routine, as the implementation reports it; it is read-only to callers.
        /// </summary>
        bool Succeeded { get; }

        /// <summary>
        /// Gives the routine the CloudService it works on.
        /// </summary>
        void UpdateCloudService(Elronex.AlphaControl.Infrastructure.AlphaService.Cloud.CloudService cloudService);
    }

    /// <summary>
    /// The edit page is one of the pages its conductor hands the service to.
    /// </summary>
    public interface ICloudServiceEditViewModel : ICloudServicePageViewModel
    {
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.Cloud.Controls
{
    /// <summary>
    /// Has the same members as the register routine in the parent namespace but is a separate type,
    /// so neither can stand in where the other is expected.
    /// </summary>
    public interface ICloudConnectionUnRegisterRoutine : Caliburn.Micro.IResult, System.IDisposable
    {
        bool Succeeded { get; }

        void UpdateCloudService(Elronex.AlphaControl.Infrastructure.AlphaService.Cloud.CloudService cloudService);
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates
{
    /// <summary>
    /// Declares no members; code holding one of these can only refer to the implementer by this
    /// type.
    /// </summary>
    public interface IFirmwareUpdateChildViewModel
    {
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    public interface IM7SubViewModel
    {
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag
{
    public interface IAssetTagContentViewModel
    {
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth
{
    /// <summary>
    /// Following Caliburn.Micro convention, each action is paired with the Can property of the same
    /// name as its guard, such as CanAdd for Add and CanGoBack for Back. IActivate lets a conductor
    /// activate the page, and INotifyPropertyChanged lets the guards refresh in the view.
    /// </summary>
    public interface IG1ConfigBaseViewModel : Caliburn.Micro.IActivate, System.ComponentModel.INotifyPropertyChanged
    {
        bool CanGoBack { get; }

        bool CanWrite { get; }

        Elronex.Device.G1.TagWriter.Messages.G1TagContents TagForWriting { get; }

        bool Back();

        bool CanDisplayTag(Elronex.Device.G1.TagWriter.Messages.G1TagContents contents, bool forceDisplay);

        void DisplayTag(Elronex.Device.G1.TagWriter.Messages.G1TagContents contents);

        /// <summary>
        /// Receives the tag writer's device state each time the implementer is told of a change.
        /// </summary>
        void OnTagWriterStateChanged(Elronex.Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState state);

        bool CanAdd { get; }

        bool CanReset { get; }

        bool CanSave { get; }

        bool CanEdit { get; }

        void Add();

        void Reset();

        void Save();

        void Edit();
    }

    public interface IG1DeviceViewModel
    {
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ConfigTags
{
    /// <summary>
    /// Both G1 configuration interfaces add nothing to IG1ConfigBaseViewModel; callers use the base
    /// members through them.
    /// </summary>
    public interface IG1BluetoothNameViewModel : Bluetooth.IG1ConfigBaseViewModel
    {
    }

    public interface IG1ConfigViewModel : Bluetooth.IG1ConfigBaseViewModel
    {
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    /// <summary>
    /// These M1 interfaces declare no members and only name the types that implement them.
    /// </summary>
    public interface ICpsTagParentViewModel
    {
    }

    public interface IM1DeviceViewModel
    {
    }

    public interface ITallyTagParentViewModel
    {
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    public interface IM1ConfigTransferDetailsViewModel
    {
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public interface IFilterEditViewModel
    {
    }

    /// <summary>
    /// An IResult a coroutine can yield. Icon, CheckBoxText and IsChecked are settable inputs,
    /// while Result is read-only and holds the answer the routine reports.
    /// </summary>
    public interface IMessengerConfirmAlternateRoutine : Caliburn.Micro.IResult
    {
        Dialogs.AlternateMessageBoxResult Result { get; }
        string CheckBoxText { get; set; }
        bool IsChecked { get; set; }
        Dialogs.ConfirmationDialogIcon Icon { get; set; }
    }

    /// <summary>
    /// Adds no members to IViewModelBase; an implementer is usable wherever IViewModelBase is
    /// expected.
    /// </summary>
    public interface ITelemetryMonitoringViewModel : IViewModelBase
    {
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Helper
{
    /// <summary>
    /// Like the tile and popup interfaces below, declares no members.
    /// </summary>
    public interface ITelemetryMonitoringBaseStationMainSubViewModel
    {
    }

    public interface ITelemetryMonitoringSectorMainSubViewModel
    {
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups
{
    public interface ITelemetryContextViewModel
    {
    }
}

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public interface ITelemetryMonitoringIcmMainSubViewModel
    {
    }

    public interface ITelemetryMonitoringUnassignedMainSubViewModel
    {
    }
}

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    /// <summary>
    /// Adds no members to IBluetoothModuleDeviceService.
    /// </summary>
    public interface IG1BluetoothModuleDeviceService : IBluetoothModuleDeviceService
    {
    }
}

namespace Elronex.AlphaControl.Domain.Scba
{
    /// <summary>
    /// The G1 and M1 factories add nothing to IScbaServiceBusFactory, which adds nothing to
    /// IServiceBusFactory; each is still a separate type that callers can ask for.
    /// </summary>
    public interface IG1ServiceBusFactory : IScbaServiceBusFactory
    {
    }

    public interface IM1ServiceBusFactory : IScbaServiceBusFactory
    {
    }

    public interface IScbaServiceBusFactory : Elronex.AlphaService.Contracts.IServiceBusFactory
    {
    }
}

namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    /// <summary>
    /// These device interfaces have no members of their own: ICanBusDevice and ITagWriterDevice
    /// extend IBlockableDevice, and the Bluetooth ones extend their Bluetooth bases.
    /// </summary>
    public interface ICanBusDevice : IBlockableDevice
    {
    }

    public interface IScbaBluetoothFirmwareDevice : IScbaBluetoothDevice
    {
    }

    public interface IScbaBluetoothModule : IBluetoothDevice
    {
    }
}

namespace Elronex.AlphaControl.Infrastructure.AlphaService.Cloud
{
    public interface IHubConfigurationEditViewModel
    {
    }
}

namespace Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter
{
    public interface ITagWriterDevice : IBlockableDevice
    {
    }
}
