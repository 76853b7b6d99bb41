namespace Elronex.AlphaService.Telemetry.Devices
{
	using System;
	using System.ComponentModel;
	using System.Linq.Expressions;
	using Elronex.AlphaService.Telemetry.Helper;
	using Elronex.Library.Extensions;
	using Elronex.AlphaService.Messages.Helper;

	/// <summary>
	/// Thread-safe position: getters hold the read lock, setters go through SetPropertyIfChanged,
	/// which raises change events only on a real change.
	/// </summary>
	public class Location : SynchonizedNotifyPropertyChangedBase, ILocation, INotifyPropertyChanging, INotifyPropertyChanged, IDisposable
	{
		#region Constants
		/// <summary>
		///	value needs to be corrected as per the specification
		///	latitude = VALUE / 10000000.0
		///	longitude = VALUE / 10000000.0
		///	</summary>                 
		private const double LOCATION_CORRECTION = 10000000.0;
		/// <summary>
		///	value needs to be corrected as per the specification
		///	horizontal dilution in precision (HDOP) = VALUE / 100.0
		/// </summary>
		private const double HDOP_CORRECTION = 100.0;
		#endregion Constants

		#region Fields
		private double _longitude;
		private double _latitude;
		private double _accuracy;
		private uint _accuracyRadius;
		private uint _cellularAssistAccuracyRadius;
		private bool _isValid;
		private double _horizontalDilutionOfPrecision;
		private uint _satellitesInUse;
		private DateTime _fixTime;
		private LocationGnssGpsQualityIndicators _gnssGpsQualityIndicators;
		#endregion Fields

		#region Constructor & Destructor
		public Location()
			: base()
		{

		}

		public Location(long deviceSerialNumber)
			: this()
		{
			// Key for GetHashCode, so it must not change while the instance sits in a hashed
			// collection.
			DeviceSerialNumber = deviceSerialNumber;
		}

		public void Dispose()
		{
			// Drops subscribers so event handlers do not keep this object alive.
			ClearPropertyChanged();
		}
		#endregion Constructor & Destructor

		#region ILocation implementation
		public long DeviceSerialNumber
		{
			get;
			set;
		}

		/// <summary>
		/// TRUE if at least Longitude or Latitude or IsValid is present.
		/// </summary>
		public bool HasValidCoordinates
		{
			get
			{
				using (ReadLock.Acquire())
				{
					// The exact point 0,0 counts as absent, so a position there is valid only
					// through IsValid.
					bool hasValidLongitude = !_longitude.IsApproximatelyEqual(0);
					bool hasValidLatitude = !_latitude.IsApproximatelyEqual(0);
					return hasValidLongitude || hasValidLatitude || IsValid;
				}
			}
		}

		/// <summary>
		/// Longitude in degree
		/// </summary>
		public double Longitude
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _longitude;
				}
			}
			set
			{
				SetPropertyIfChanged(() => Longitude, ref _longitude, value);
			}
		}

		/// <summary>
		/// Latitude in degree
		/// </summary>
		public double Latitude
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _latitude;
				}
			}
			set
			{
				SetPropertyIfChanged(() => Latitude, ref _latitude, value);
			}
		}

		/// <summary>
		/// Positional accuracy in meters
		/// Positional accuracy is the margin of error in the measurement and is expressed
		/// as the diameter of a circle with the measurement point in its center. For
		/// example, if a device has gps coordinates and an accuracy of 2.0 meters,
		/// then there is a 50% probability that the device actual position is inside the
		/// circle with radius 2 meters around the point (gps_longitude,gps_latitude).
		/// </summary>
		public double Accuracy
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _accuracy;
				}
			}
			set
			{
				SetPropertyIfChanged(() => Accuracy, ref _accuracy, value);
			}
		}

		/// <summary>
		/// Positional accuracy radius in meters
		/// The given value defines the radius of a circle around the given point (Longitude,
		/// Latitude) within which the device is with 50 percent probability.
		/// </summary>
		public uint AccuracyRadius
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _accuracyRadius;
				}
			}
			set
			{
				SetPropertyIfChanged(() => AccuracyRadius, ref _accuracyRadius, value);
			}
		}

		/// <summary>
		/// Location of cellular module assist accuracy radius in meters
		/// The given value defines the radius of a circle around the given point (Longitude,
		/// Latitude) within which the device is with 50 percent probability.
		/// </summary>
		public uint CellularAssistAccuracyRadius
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _cellularAssistAccuracyRadius;
				}
			}
			set
			{
				SetPropertyIfChanged(() => CellularAssistAccuracyRadius, ref _cellularAssistAccuracyRadius, value);
			}
		}

		/// <summary>
		/// TRUE if valid coordinates have been reported to the service yet and FALSE otherwise.
		/// Measurements are valid, if the timestamp of the last successful reported measurement is not
		/// older than 30 seconds against the current service time.
		/// </summary>
		public bool IsValid
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _isValid;
				}
			}
			set
			{
				SetPropertyIfChanged(() => IsValid, ref _isValid, value);
			}
		}

		/// <summary>
		/// Horizontal dilution of precision
		/// The horizontal dilution of precision (HDOP) is a measure of the accuracy of
		/// a horizontal position determination using GPS. It depends on the geometry of
		/// the GPS satellites' positions relative to each other. GPS accuracy is best if the
		/// GPS satellites are spread well across the sky with HDOP close to unity. If the
		/// GPS satellites are bunched close together in the sky, HDOP diverges
		/// from unity and the measurement accuracy deteriorates. The specification for
		/// the GTU accuracy is 10m URE.
		/// </summary>
		public double HorizontalDilutionOfPrecision
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _horizontalDilutionOfPrecision;
				}
			}
			set
			{
				SetPropertyIfChanged(() => HorizontalDilutionOfPrecision, ref _horizontalDilutionOfPrecision, value);
			}
		}

		/// <summary>
		/// Satellites in use
		/// The current number of Satellites used to compute the GPS Fix.
		/// </summary>
		public uint SatellitesInUse
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _satellitesInUse;
				}
			}
			set
			{
				SetPropertyIfChanged(() => SatellitesInUse, ref _satellitesInUse, value);				
			}
		}

		/// <summary>
		/// UTC Time of last GPS fix
		/// Holds the UTC timestamp of the last valid GPS fix.
		/// </summary>
		public DateTime FixTime
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _fixTime;
				}
			}
			set
			{
				SetPropertyIfChanged(() => FixTime, ref _fixTime, value);
			}
		}

		/// <summary>
		/// GNSS(GPS) quality indicator
		/// </summary>
		public LocationGnssGpsQualityIndicators GnssGpsQualityIndicators
		{
			get
			{
				using (ReadLock.Acquire())
				{
					return _gnssGpsQualityIndicators;
				}
			}
			set
			{
				SetPropertyIfChanged(() => GnssGpsQualityIndicators, ref _gnssGpsQualityIndicators, value);
			}
		}


		public void FromProtoBuf(global::Elronex.AlphaService.Telemetry.Messages.Location protoBuf)
		{
			using (WriteLock.Acquire())
			{
				// Convert telemetry values into a human readable form
				Latitude = protoBuf.latitude / LOCATION_CORRECTION;
				Longitude = protoBuf.longitude / LOCATION_CORRECTION;
				// Accuracy uses the coordinate scale, not HDOP, so ToProtoBuf must use the same
				// factor to round-trip.
				Accuracy = protoBuf.accuracy / LOCATION_CORRECTION;
				AccuracyRadius = protoBuf.accuracy_radius;
				CellularAssistAccuracyRadius = protoBuf.cellular_assist_accuracy_radius;
				IsValid = protoBuf.valid;

				HorizontalDilutionOfPrecision = protoBuf.hdop / HDOP_CORRECTION;
				SatellitesInUse = protoBuf.sats_in_use;
				// The fix time is read as local time and must use the same mode as ToProtoBuf.
				FixTime = protoBuf.fix_time.ToDateTime(DateTimeSerialize.LocalTime);
				// Casts the enum without a check; unknown wire values pass through unchanged.
				GnssGpsQualityIndicators = (LocationGnssGpsQualityIndicators)protoBuf.gnss_gps_quality_indicator;
			}
		}

		public global::Elronex.AlphaService.Telemetry.Messages.Location ToProtoBuf()
		{
			using (ReadLock.Acquire())
			{
				// Convert telemetry values into their smallest type representation.
				// Due to the lack of a decimal type in the CHIPCON we convert all
				// rational numbers into integers.
				// Use Math.Truncate while ConvTelemetryLocationTo to protobuffer location as
				// sfixed will be converted with default truncation which results in wrong telemetry values for locations.
				// see: http://code.google.com/p/protobuf-net/issues/detail?id=66
				return new global::Elronex.AlphaService.Telemetry.Messages.Location
				{
					// Truncation moves toward zero, so the round trip can lose up to one unit in
					// the seventh decimal place; values beyond int range overflow.
					latitude = (int)Math.Truncate(this.Latitude * LOCATION_CORRECTION),
					longitude = (int)Math.Truncate(this.Longitude * LOCATION_CORRECTION),
					accuracy = (int)Math.Truncate(this.Accuracy * LOCATION_CORRECTION),
					accuracy_radius = this.AccuracyRadius,
					cellular_assist_accuracy_radius = this.CellularAssistAccuracyRadius,
					valid = IsValid,
					
					hdop = (uint)Math.Truncate(HorizontalDilutionOfPrecision * HDOP_CORRECTION),
					sats_in_use = SatellitesInUse,
					fix_time = FixTime.ToProtoBuf(DateTimeSerialize.LocalTime),
					gnss_gps_quality_indicator = (Messages.GnssGpsQualityIndicators)GnssGpsQualityIndicators
				};
			}
		}

		#endregion ILocation implementation

		#region Overrider
		public override int GetHashCode()
		{
			// Hash depends only on the serial number, so two locations for the same device hash
			// alike.
			return DeviceSerialNumber.GetHashCode();
		}
		#endregion
	}
}
