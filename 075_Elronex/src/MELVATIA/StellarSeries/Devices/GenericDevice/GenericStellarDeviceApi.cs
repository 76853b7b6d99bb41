/*
 * Serves both as a fallback device API, built with product number 0, an empty model name and a
 * 25-record download limit, and as a factory that maps a device class string to a model-specific
 * API. Most members forward straight to StellarDeviceBase or its download helpers and pass this
 * instance in as the API the download calls back into. Select is the only member with logic of its
 * own.
 */
using System;
using MELVATIA.StellarSeries.Devices.AltairFivePid;
using Elronex.IrDA;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;
using MELVATIA.StellarSeries.Protocol;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.Stellar.Controllers;

using MELVATIA.StellarSeries.Devices.Orion;
using MELVATIA.StellarSeries.Devices.Sirius;
using MELVATIA.StellarSeries.Devices.AltairFour;
using MELVATIA.StellarSeries.Devices.AltairFourX;
using MELVATIA.StellarSeries.Devices.AltairFive;
using MELVATIA.StellarSeries.Devices.AltairFiveX;
using MELVATIA.StellarSeries.Devices.AltairTwoX;
using MELVATIA.StellarSeries.Devices.Solaris;
using MELVATIA.StellarSeries.Devices.AltairPro;
using MELVATIA.StellarSeries.Devices.Altair;
using MELVATIA.StellarSeries.Devices.AltairFiveIR;


namespace MELVATIA.StellarSeries.Devices.GenericDevice
{
    public class GenericStellarDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Constructors
        /// <summary>
        /// Create a new generic device API object.
        /// </summary>
        public GenericStellarDeviceApi() : base(new StellarParser(0), "", 25)
        {
        }
        #endregion

        #region Stellar Device Base Overrides
        
        /// <summary>
        /// With the empty model name given to the base, input "Ready" yields the long date, then "
        /// -  - Ready", leaving the middle field blank.
        /// </summary>
        public string TimeStampString(string inputString)
        {
            return String.Format("{0} - {1} - {2}", DateTime.Today.ToLongDateString(), ModelName, inputString);
        }

        /// <summary>
        /// Returns the PC's local clock; the port is ignored and the instrument is never queried.
        /// </summary>
        public DateTime GetTimeAndDate(ISerialCommunicator port)
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Delegates to the base Get sequence, not the first-generation reader some model APIs use.
        /// </summary>
        public Instrument GetSettingsLegacy(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
           return Get(serialPort, progressCallback);
        }

        public new void Cancel()
        {
            base.Cancel();
        }
        
        public new SensorCollection GetSensorsArray(ISerialCommunicator communicator)
        {
            return base.GetSensorsArray(communicator);
        }

        /// <summary>
        /// Forwards to the base call; the tuple carries a success flag, the deserialized value and
        /// the raw call result, so check Item1 before trusting Item2.
        /// </summary>
        public new Tuple<bool, T, CallReturn> CallEx<T>(CallType command, IStellarSerializable data, Func<byte[], int, T> deserializer, ISerialCommunicator communicator)
        {
            return base.CallEx(command, data, deserializer, communicator);
        }
        
        public PeriodicLog GetPeriodicLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // Passing this lets the base download reach GetSensorsArray and CallEx through the
            // IDeviceApi members above.
            return DownloadPeriodicDataLog(serialPort, this, progressCallback);
        }

        /// <summary>
        /// Does nothing, so no high-speed negotiation happens for the generic device.
        /// </summary>
        public void SetTransferSpeed(ISerialCommunicator communicator)
        {
            //nop not needed
        }

        public SessionLog GetSessionLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            return DownloadSessionDataLog(serialPort, this, progressCallback);
        }

        #endregion
        
        #region Device Selection
        /// <summary>
        /// Matching uses String.Equals, which is exact and case-sensitive, so "alt4" or "ALT4 "
        /// falls through and throws. A null deviceClass throws before any match. Each call builds a
        /// fresh instance.
        /// </summary>
        public IDeviceApi Select(string deviceClass)
        {
            #region ALTAIR
            // Each string equals the model name constant of the class it returns; for example,
            // "ALT2X" is AltairTwoXDeviceApi's name.
            if (deviceClass.Equals("ALT2X"))
                return new AltairTwoXDeviceApi();
            if (deviceClass.Equals("ALTPRO"))
                return new AltairProDeviceApi();
            #endregion
            #region MX6
            if (deviceClass.Equals("ALT4"))
                return new AltairFourDeviceApi();
            if (deviceClass.Equals("ALT4X"))
                return new AltairFourXDeviceApi();
            if (deviceClass.Equals("ALT5"))
                return new AltairFiveDeviceApi();
            if (deviceClass.Equals("ALT5X"))
                return new AltairFiveXDeviceApi();
            if (deviceClass.Equals("A5PID"))
                return new AltairFivePidDeviceApi();
            if (deviceClass.Equals("ALTAIR"))
                return new AltairDeviceApi();
            #endregion
            if (deviceClass.Equals("ORION"))
                return new OrionDeviceApi();
            if (deviceClass.Equals("SIRIUS"))
                return new SiriusDeviceApi();
            if (deviceClass.Equals("SOLARS"))
                return new SolarisDeviceApi();
            if (deviceClass.Equals("ALT-IR"))
                return new AltairFiveIRDeviceApi();
            
            // typical response from an unsupported instrument        
            throw new Exception(String.Format("Not a device {0}", deviceClass));
        }
        #endregion
    }
}
