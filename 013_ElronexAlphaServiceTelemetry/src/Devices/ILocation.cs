/*
 * Contract for one position fix from a device identified by serial number: coordinates, accuracy
 * figures, satellite data, fix time and quality indicators, plus conversion to and from the
 * Location message.
 */
using Elronex.AlphaService.Telemetry.Messages;
using System;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry.Devices
{
    public interface ILocation : INotifyPropertyChanged, INotifyPropertyChanging, IDisposable
    {
        #region Properties
        long DeviceSerialNumber { get; set; }
        double Longitude { get; set; }
        double Latitude { get; set; }
        double Accuracy { get; set; }
        uint AccuracyRadius { get; set; }
        uint CellularAssistAccuracyRadius { get; set; }
        /// <summary>
        /// True if <see cref="Longitude"/> and <see cref="Latitude"/> are valid.
        /// </summary>
        bool IsValid { get; set; }
        double HorizontalDilutionOfPrecision { get; set; }
        uint SatellitesInUse { get; set; }
        DateTime FixTime { get; set; }
        LocationGnssGpsQualityIndicators GnssGpsQualityIndicators { get; set; }
        #endregion
        #region ProtoBuf
        void FromProtoBuf(Messages.Location protoBuf);
        Messages.Location ToProtoBuf();
        #endregion
        #region Methods
        /// <summary>
        /// A separate read-only check, distinct from the settable IsValid.
        /// </summary>
        bool HasValidCoordinates { get; }
        #endregion
    }
}
