using System;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using System.Collections;

using Elronex.Trace;
using Elronex.Stellar.Primitives;
using Elronex.Internationalization;

namespace Elronex.Stellar.Data
{
	/// <summary>
	/// This class represents the status of all the alarms for a certain sensor.
	/// </summary>
	public class AlarmData : IStellarSerializable, IEnumerable
	{
        private int mySite = 0;
        private Alarm myAlarm1;
        private Alarm myAlarm2;
        private Alarm myAlarm3;
        private Alarm myAlarm4;

        /// <summary>
        /// Filled once by each constructor. Assigning Alarm1..Alarm4 afterwards does not change
        /// what GetEnumerator yields.
        /// </summary>
        private readonly List<Alarm> alarms = new List<Alarm>();

        private AlarmData() { }

        /// <summary>
        /// Reads 13 bytes from startIndex: the site byte, then four alarms of three bytes each. The
        /// length is not checked, so a short array throws IndexOutOfRangeException.
        /// </summary>
        public static AlarmData Deserialize(byte[] data, int startIndex)
        {
            AlarmData ad = new AlarmData();
            ad.Site = data[startIndex];
            ad.Alarm1 = new Alarm((byte)data[startIndex + 1], (byte)data[startIndex + 2], (byte)data[startIndex + 3]);
            ad.Alarm2 = new Alarm((byte)data[startIndex + 4], (byte)data[startIndex + 5], (byte)data[startIndex + 6]);
            ad.Alarm3 = new Alarm((byte)data[startIndex + 7], (byte)data[startIndex + 8], (byte)data[startIndex + 9]);
            ad.Alarm4 = new Alarm((byte)data[startIndex + 10], (byte)data[startIndex + 11], (byte)data[startIndex + 12]);
            
            // The list order defines enumeration order, Alarm1 through Alarm4.
            ad.alarms.Add(ad.Alarm1);
            ad.alarms.Add(ad.Alarm2);
            ad.alarms.Add(ad.Alarm3);
            ad.alarms.Add(ad.Alarm4);

            return ad;
        }

		/// <summary>
		/// Creates an AlarmData object from a byte array, should have the site 
		/// number at the beginning of the array.
		/// </summary>
		/// <param name="raw">
		/// A byte array containing the site number at the beginning
		/// </param>
		/// <remarks>consider using Deserialize(byte[] data, int startIndex)
		/// </remarks>
		public AlarmData(byte [] raw)
		{
			// A 20-byte frame has five header bytes before the site byte, and its last two bytes
			// are never read. The 13-byte form starts directly at the site. Any other length
			// throws ArgumentException.
			int start = 5;
		    if (raw.Length != 20 && raw.Length != 13)
				throw new System.ArgumentException(ResourceStrings.GetString("resArgException"));

// A 13 length array does not contain the Padding and Command fields
            if (raw.Length == 13)
            {
                start = 0;
            }

			Site = raw[start];
			Alarm1 = new Alarm((byte)raw[start+1],(byte)raw[start+2],
				(byte)raw[start+3]);
			Alarm2 = new Alarm((byte)raw[start+4],(byte)raw[start+5],
				(byte)raw[start+6]);
			Alarm3 = new Alarm((byte)raw[start+7],(byte)raw[start+8],
				(byte)raw[start+9]);
			Alarm4 = new Alarm((byte)raw[start+10],(byte)raw[start+11],
				(byte)raw[start+12]);
			alarms.Add(Alarm1); alarms.Add(Alarm2); alarms.Add(Alarm3); alarms.Add(Alarm4);
		}
		/// <summary>
		/// Creates an AlarmData object
		/// </summary>
		/// <param name="mySite">
		/// The site that this data applies to
		/// < see cref="Site"/>
		/// </param>
		/// <param name="alarm1">
		/// The status of alarm 1
		/// <see cref="Alarm1"/>
		/// </param>
		/// <param name="alarm2">
		/// The status of alarm 2
		/// <see cref="Alarm2"/>
		/// </param>
		/// <param name="alarm3">
		/// The status of alarm 3
		/// <see cref="Alarm3"/>
		/// </param>
		/// <param name="alarm4">
		/// The status of alarm 4
		/// <see cref="Alarm4"/>
		/// </param>
		public AlarmData (int mySite, Alarm alarm1 , Alarm alarm2, 
			Alarm alarm3, Alarm alarm4)
		{
			// The passed references are stored and enumerated as given. A null alarm makes ToByte
			// and ToString throw NullReferenceException.
			Site = mySite;
			Alarm1 = alarm1;
			Alarm2 = alarm2;
			Alarm3 = alarm3;
			Alarm4 = alarm4;
			alarms.Add(Alarm1); alarms.Add(Alarm2); alarms.Add(Alarm3); alarms.Add(Alarm4);
		}
        /// <summary>
        /// Gets or sets the site that this object refers to.
        /// </summary>
        public int Site
        {
            get { return mySite; }
            set { mySite = value; }
        }
        /// <summary>
        /// Gets the status of alarm 1.
        /// </summary>
        public Alarm Alarm1
        {
            get { return myAlarm1; }
            set { myAlarm1 = value; }
        }
        /// <summary>
        /// Gets the status of alarm 2.
        /// </summary>
        public Alarm Alarm2
        {
            get { return myAlarm2; }
            set { myAlarm2 = value; }
        }
        /// <summary>
        /// Gets the status of alarm 3 if it exists.
        /// </summary>
        public Alarm Alarm3
        {
            get { return myAlarm3; }
            set { myAlarm3 = value; }
        }
        /// <summary>
        /// Gets the status of alarm 4 if it exists.
        /// </summary>
        public Alarm Alarm4
        {
            get { return myAlarm4; }
            set { myAlarm4 = value; }
        }
		/// <summary>
		/// This function returns the byte array representation of this data 
		/// object.
		/// </summary>
		/// <returns>This AlarmData object represented in byte array </returns>
		/// <see cref="Alarm.ToByte( )" />
		public byte[] ToByte( )
		{
			List<byte> ret = new List<byte>();
			// The cast keeps only the low byte of Site, so 260 is written as 4.
			ret.Add((byte)Site);
			// The output is the site followed by each alarm's bytes in order 1 to 4, mirroring the
			// layout the constructors read.
			ret.AddRange( Alarm1.ToByte());
			ret.AddRange( Alarm2.ToByte());
			ret.AddRange( Alarm3.ToByte());
			ret.AddRange( Alarm4.ToByte());

			return ret.ToArray();
		}
		/// <summary>
		/// This function returns an System.Collections.IEnumerator to help iterate
		/// through the Alarm objects for easy and flexible processing.
		/// </summary>
		/// <returns>
		/// An IEnumerator for enumeration of AlarmData.
		/// </returns>
		public IEnumerator GetEnumerator( )
		{
			return alarms.GetEnumerator();
		}

		/// <summary>
		/// Overrides the ToString method to create a nice readable value
		/// for debugging and traces.
		/// </summary>
		/// <returns>
		/// A simple string representation of the object.
		/// </returns>
		public override string ToString( )
		{
			StringBuilder build = new StringBuilder(100);
			// Fields are separated by semicolons, and the site is formatted with the current
			// culture.
			build.Append(Site.ToString(CultureInfo.CurrentCulture));
			build.Append(";");
			build.Append(Alarm1.ToString());
			build.Append(";");
			build.Append(Alarm2.ToString());
			build.Append(";");
			build.Append(Alarm3.ToString());
			build.Append(";");
			build.Append(Alarm4.ToString());
			return build.ToString();
		}
	}
}
