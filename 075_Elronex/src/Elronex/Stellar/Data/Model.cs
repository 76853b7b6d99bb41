/*
 * Holds a device model name with a major and a minor revision. It can be built from eight raw
 * bytes, from a decimal revision, or from the parts directly. ToString and Revision both render
 * the minor part padded to two digits.
 */
using System;
using System.Globalization;
using System.Text;
using Elronex.Trace;

namespace Elronex.Stellar.Data
{
	public class Model
	{
		private string _name;
		private byte _majorRevision;
		private byte _minorRevision;
		
		public static Model Deserialize(byte[] data, int startIndex)
		{
			// Byte layout: six ASCII name bytes, then the major revision at offset 6 and the minor
			// revision at offset 7.
			string name = Encoding.ASCII.GetString(data, startIndex, 6);
			byte major = data[startIndex + 6];
			byte minor = data[startIndex + 7];
			
			return new Model(name, major, minor);
		}

        public Model(string mod, decimal revision, int serial)
        {
			Logger.WriteLine(mod + " " + revision.ToString(NumberFormatInfo.InvariantInfo));
			Name = mod;
            // The invariant string keeps the decimal's scale, so 2.05m gives major 2 and minor 5,
            // while 2.50m gives minor 50. A part above 255 makes byte.Parse throw.
            var st = revision.ToString(NumberFormatInfo.InvariantInfo);
		    var revs = st.Split('.');
		    if (revs.Length == 1)
		    {
		        MajorRevision = byte.Parse(revs[0]);
		        MinorRevision = 0;
		    }
		    else if (revs.Length == 2)
		    {
		        MajorRevision = byte.Parse(revs[0]);
		        MinorRevision = byte.Parse(revs[1]);
            }
            else
            {
                MajorRevision = 0;
                MinorRevision = 0;
            }
        }

		public Model(string mod, byte major, byte minor)
		{
			Name = mod;
			MinorRevision = minor;
			MajorRevision = major;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(Name.Trim());
			sb.Append("-");
			sb.Append(MajorRevision.ToString(CultureInfo.CurrentCulture));
			sb.Append(".");
			sb.Append(MinorRevision.ToString(CultureInfo.CurrentCulture).PadLeft(2, '0'));
			return sb.ToString();
		}

		public string Name { get { return _name; } private set { _name = value; } }

		public byte MajorRevision { get { return _majorRevision; } private set { _majorRevision = value; } }
		
		public byte MinorRevision { get { return _minorRevision; } private set { _minorRevision = value; } }

		public decimal Revision
		{
			get
			{
				// Example: major 2 and minor 5 build "2.05", which parses to 2.05, matching how
				// the decimal constructor splits the value.
				decimal revision = decimal.Parse(MajorRevision + "." + MinorRevision.ToString().PadLeft(2, '0'), NumberFormatInfo.InvariantInfo);
				return revision;
			}
		}
	}
}
