/*
 * Shows the identity and version details of a connected SLS tag writer as bindable text
 * properties, each raising its own change notification when set. SetData accepts any object. A
 * null argument clears every field. Otherwise it tries the object both as a device service, which
 * fills only WriterType, and as a discover response, which fills the other five fields. GetData
 * returns null, so nothing is read back from this view model.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls;

using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using System;
using System.Windows;
using System.ComponentModel.Composition;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Library.Extensions;

[PartCreationPolicy(CreationPolicy.NonShared)]
[Export(typeof(ISlsSubViewModel))]
public sealed class SlsDeviceDataViewModel: SlsSubViewModel, ISlsDeviceDataViewModel
{
    #region data
    private string _deviceID;
    public string DeviceID
    {
        get => _deviceID;
        private set
        {
            _deviceID = value;
            NotifyOfPropertyChange(() => DeviceID);
        }
    }

    private string _writerType;
    public string WriterType
    {
        get => _writerType;
        private set
        {
            _writerType = value;
            NotifyOfPropertyChange(() => WriterType);
        }
    }

    private string _serial;
    public string Serial
    {
        get => _serial;
        private set
        {
            _serial = value;
            NotifyOfPropertyChange(() => Serial);
        }
    }

    private string _tagType;
    public string TagType
    {
        get => _tagType;
        private set
        {
            _tagType = value;
            NotifyOfPropertyChange(() => TagType);
        }
    }

    private string _bootloaderVersion;
    public string BootloaderVersion
    {
        get => _bootloaderVersion;
        private set
        {
            _bootloaderVersion = value;
            NotifyOfPropertyChange(() => BootloaderVersion);
        }
    }

    private string _firmwareVersion;
    public string FirmwareVersion
    {
        get => _firmwareVersion;
        private set
        {
            _firmwareVersion = value;
            NotifyOfPropertyChange(() => FirmwareVersion);
        }
    }
    #endregion

    public override object GetData()
    {
        return null;
    }

    public override void SetData(object messageData)
    {
        if (messageData == null)
        {
            ClearData();
            return;
        }

        // Both overloads are always called. The `as` cast yields null for the type that does not
        // match, and each overload returns early on null, so an object of one kind leaves the
        // other kind's fields unchanged.
        SetData(messageData as ISlsTagWriterDeviceService);
        SetData(messageData as SLSDiscoverInstrumentResponse);
    }

    private void ClearData()
    {
        WriterType = string.Empty;
        DeviceID = string.Empty;
        TagType = string.Empty;
        FirmwareVersion = string.Empty;
        BootloaderVersion = string.Empty;
        Serial = string.Empty;
    }

    private void SetData(ISlsTagWriterDeviceService service)
    {
        if (service == null || service.Device == null)
            return;
        WriterType = service.Device.Description;
    }

    private void SetData(SLSDiscoverInstrumentResponse message)
    {
        if (message == null)
            return;

        // When result is false, all five fields are set to empty instead of keeping stale values.
        // The spaces in the ToHex text are swapped for colons.
        DeviceID = message.result ? message.search_tag_response.id.ToHex().Replace(" ", ":") : string.Empty;
        TagType = message.result ? message.search_tag_response.TagTypeName : string.Empty;
        // BitConverter reads the first four bytes of serial_number as an Int32 in machine byte
        // order, and D8 pads the result to eight digits, so 1234 becomes "00001234".
        Serial = message.result ? $"{BitConverter.ToInt32(message.sls_info.serial_number, 0):D8}" : string.Empty;
        // Each part is zero-padded: major 1, minor 2 and build 35 give "01.02.0035". The same
        // pattern is used for the bootloader version.
        FirmwareVersion = message.result ? $"{message.sls_info.firmware_version.major:D2}.{message.sls_info.firmware_version.minor:D2}.{message.sls_info.firmware_version.build:D4}" : string.Empty;
        BootloaderVersion = message.result ? $"{message.sls_info.bootloader_version.major:D2}.{message.sls_info.bootloader_version.minor:D2}.{message.sls_info.bootloader_version.build:D4}" : string.Empty;
    }
}
