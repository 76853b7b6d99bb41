/*
 * Holds the device data an AlphaScout device reports, exposes it as properties that raise change
 * notifications, and can turn it back into a response message. SetData reads an
 * AlphaScoutDeviceDataResponse into the properties, formats both firmware versions as
 * "release.build", and then loads the newest self-test record for the serial number from the
 * database. GetData rebuilds a response from the current properties, parsing the firmware strings
 * back into numbers. The class is exported through MEF as a non-shared IAlphaLinkSubViewModel, so
 * each import gets its own instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.AlphaControl.Domain.Extensions;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;
using Elronex.AlphaService.Database;
using Elronex.Device.TagWriter.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink
{
#pragma warning disable CS0618 // Type or member is obsolete
    [Export(typeof(IAlphaLinkSubViewModel))]
#pragma warning restore CS0618 // Type or member is obsolete
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public sealed class AlphaLinkDeviceDataViewModel : AlphaLinkSubViewModel
    {
        private readonly TagWriterDevice _tagWriterDeviceType;
        private int? _deviceID;
        private int? _serialID;
        private DateTime? _date;
        private string _firmware;
        private int? _baseStation;
        private int? _radioModuleID;
        private string _radioModuleFW;
        private int firmwareRelease;
        private int firmwareBuild;
        /// <summary>
        /// Starts as an empty model so LastTest is not null before any lookup; GetLatestSelfTest
        /// writes into this object instead of replacing it.
        /// </summary>
        private AlphaScoutSelfTestHistoryModel _lastTest = new AlphaScoutSelfTestHistoryModel();

        public AlphaLinkDeviceDataViewModel(TagWriterDevice tagWriterDeviceType)
        {
            _tagWriterDeviceType = tagWriterDeviceType;
        }
        
        public TagWriterDevice DeviceType
        {
            get { return _tagWriterDeviceType; }
        }

        public int? SerialID
        {
            get { return _serialID; }
            private set
            {
                _serialID = value;
                NotifyOfPropertyChange(() => SerialID);
            }
        }

        public int? DeviceID
        {
            get { return _deviceID; }
            private set
            {
                _deviceID = value;
                NotifyOfPropertyChange(() => DeviceID);
            }
        }

        public string Firmware
        {
            get { return _firmware; }
            private set
            {
                _firmware = value;
                NotifyOfPropertyChange(() => Firmware);
            }
        }

        /// <summary>
        /// Date and Time are derived from _date and have no setter, so SetData raises their change
        /// notifications itself; after SetData, _date is always set, to DateTime.MinValue when
        /// there is no message.
        /// </summary>
        public string Date
        {
            get
            {
                if (!_date.HasValue)
                {
                    return string.Empty;
                }

                return _date.Value.ToShortDateString();
            }
        }

        public string Time
        {
            get
            {
                if (!_date.HasValue)
                {
                    return string.Empty;
                }

                return _date.Value.ToShortTimeString();
            }
        }

        public string BaseStation
        {
            // X2 gives uppercase hex with at least two digits, so 10 shows as "0A"; a null
            // _baseStation formats as an empty string.
            get { return $"{_baseStation:X2}"; }
        }

        public int? RadioModuleSerialNumber
        {
            get { return _radioModuleID; }
            private set
            {
                _radioModuleID = value;
                NotifyOfPropertyChange(() => RadioModuleSerialNumber);
            }
        }

        public string RadioModuleFirmware
        {
            get { return _radioModuleFW; }
            private set
            {
                _radioModuleFW = value;
                NotifyOfPropertyChange(() => RadioModuleFirmware);
            }
        }

        public override void SetData(object messageData)
        {
            // A null message or one of another type yields null here, and every field below falls
            // back through ?. and ?? to 0, null or DateTime.MinValue, which resets the view
            // instead of throwing.
            var responseMessage = messageData as AlphaScoutDeviceDataResponse;
            
            // With no message DeviceID becomes 0 rather than null; GetData treats both as no
            // device.
            DeviceID = responseMessage?.instrument_id ?? 0;
            SerialID = GetSerialId(responseMessage);
            
            _date = responseMessage?.RealTimeClock ?? DateTime.MinValue;
            
            NotifyOfPropertyChange(() => Date);
            NotifyOfPropertyChange(() => Time);

            Firmware = GetBaseStationFirmware(responseMessage);
            // The raw numbers are kept even when Firmware stays null because one part is zero.
            FirmwareRelease = responseMessage?.firmware_release ?? 0;
            FirmwareBuild = responseMessage?.firmware_build ?? 0;
            
            _baseStation = responseMessage?.preferred_basestation_id ?? 0;
            NotifyOfPropertyChange(() => BaseStation);
            RadioModuleSerialNumber = responseMessage?.radiomodule_serial_id ?? 0;
            RadioModuleFirmware = GetRadioModuleFirmware(responseMessage);
            // Runs last and only when GetSerialId produced a value; otherwise LastTest keeps
            // whatever it held before.
            GetLatestSelfTest(SerialID);
        }
        private int? GetSerialId(AlphaScoutDeviceDataResponse message)
        {
            int? serialId = null;
            // A serial of zero or less counts as absent, so SerialID stays null and no self-test
            // lookup follows.
            if (message != null && message.serial_id > 0)
            {
                serialId = message.serial_id;
            }


            return serialId;
        }

        private string GetBaseStationFirmware(AlphaScoutDeviceDataResponse message)
        {
            string firmwareString = null;
            if (message != null && message.firmware_release > 0 && message.firmware_build > 0)
            {
                // The build is padded to two digits, so release 3 and build 7 give "3.07"; if
                // either part is zero or less the result stays null.
                firmwareString = $"{message.firmware_release}.{message.firmware_build:D2}";
            }

            return firmwareString;
        }

        private string GetRadioModuleFirmware(AlphaScoutDeviceDataResponse message)
        {
            string firmwareString = null;
            if (message != null && message.radiomodule_firmware_release > 0 && message.radiomodule_firmware_build > 0)
            {
                firmwareString = $"{message.radiomodule_firmware_release}.{message.radiomodule_firmware_build:D2}";
            }

            return firmwareString;
        }

        /// <summary>
        /// Compares the serial as a string because ScoutSerialNumber is matched against text, picks
        /// the record with the latest PerformedAt, and copies only PerformedAt and TestSuccessful
        /// into the existing LastTest; if no record matches, LastTest is left unchanged.
        /// </summary>
        private void GetLatestSelfTest(int? serialId)
        {
            if (serialId.HasValue)
            {
                var sid = serialId.Value.ToString();

                using (var repository = new DatabaseRepository<AlphaScoutSelfTestHistory>(true, true, true))
                {
                    var result = repository.Select(record => record.ScoutSerialNumber == sid).OrderByDescending(record => record.PerformedAt)
                        .FirstOrDefault();

                    if (result != null)
                    {
                        LastTest.PerformedAt = result.PerformedAt;
                        LastTest.TestSuccessful = result.TestSuccessful;
                    }
                }
            }
        }

        /// <summary>
        /// Numeric copies of the firmware version; GetData does not read them and parses the
        /// Firmware string instead.
        /// </summary>
        internal int FirmwareRelease
        {
            get { return firmwareRelease; }
            set
            {
                firmwareRelease = value;
                NotifyOfPropertyChange(() => FirmwareRelease);
            }
        }

        internal int FirmwareBuild
        {
            get { return firmwareBuild; }
            set
            {
                firmwareBuild = value;
                NotifyOfPropertyChange(() => FirmwareBuild);
            }
        }

        public AlphaScoutSelfTestHistoryModel LastTest
        {
            get { return _lastTest; }
            set
            {
                _lastTest = value;
                NotifyOfPropertyChange(() => LastTest);
            }
        }

        public override object GetData()
        {
            // A DeviceID of 0 or null makes the method return null instead of a message.
            if (DeviceID == 0 || DeviceID == null)
            {
                return null;
            }

            AlphaScoutDeviceDataResponse response = new AlphaScoutDeviceDataResponse()
                                                    {
                                                        instrument_id = DeviceID ?? 0, 
                                                        serial_id = SerialID ?? 0,
                                                        RealTimeClock = _date.HasValue ? _date.Value : DateTime.MinValue
            };
            // A null Firmware becomes "0.0", giving release 0 and build 0; "3.07" splits into 3
            // and 7, because Int32.Parse accepts the leading zero that GetBaseStationFirmware
            // added.
            var split = (Firmware ?? "0.0").Split('.');
            response.firmware_release = Int32.Parse(split[0]);
            response.firmware_build = Int32.Parse(split[1]);
            response.preferred_basestation_id = _baseStation ?? 0;
            response.radiomodule_serial_id = RadioModuleSerialNumber ?? 0;
            // Same round trip for the radio module version, using the format
            // GetRadioModuleFirmware produced.
            split = (RadioModuleFirmware ?? "0.0").Split('.');
            response.radiomodule_firmware_release = Int32.Parse(split[0]);
            response.radiomodule_firmware_build = Int32.Parse(split[1]);
            
            return response;
        }
    }
}
