using System.Text;
using System.Collections.Generic;
using System.Collections;

namespace Elronex.Stellar.Data
{
    /// <summary>
    /// Bitmap embedded in AN_DATA responses that indicate which sensor sites were active
    /// int the read sweep associated with this response.
    /// </summary>
    public class SiteMap
    {
        readonly BitArray map = new BitArray(8);
        /// <summary>
        /// Keeps the raw bitmap as received.
        /// </summary>
        byte siteUsage;

        /// <summary>
        /// Constructs the sitemap
        /// </summary>
        /// <param name="bitmap">The site usage bitmap</param>
        public SiteMap(byte bitmap)
        {
            siteUsage = bitmap;
            // Bit 0 (value 1) is Site1, up to bit 7 (value 128) for Site8.
            Site1 = Utilities.BitTools.TestBit(bitmap, 0);
            Site2 = Utilities.BitTools.TestBit(bitmap, 1);
            Site3 = Utilities.BitTools.TestBit(bitmap, 2);
            Site4 = Utilities.BitTools.TestBit(bitmap, 3);
            Site5 = Utilities.BitTools.TestBit(bitmap, 4);
            Site6 = Utilities.BitTools.TestBit(bitmap, 5);
            Site7 = Utilities.BitTools.TestBit(bitmap, 6);
            Site8 = Utilities.BitTools.TestBit(bitmap, 7);

            //(1, 2, 4, 8, 16, 32, 64, 128)
            map.SetAll(false);
            // The BitArray is filled in reverse, with Site8 at index 0. ToByte shifts index 0 in
            // first, which moves Site8 to bit 7, so the result matches the received bitmap.
            // Changing this order changes the serialized byte.
            map.Set(0, Site8);
            map.Set(1, Site7);
            map.Set(2, Site6);
            map.Set(3, Site5);
            map.Set(4, Site4);
            map.Set(5, Site3);
            map.Set(6, Site2);
            map.Set(7, Site1);
        }

        /// <summary>
        /// Defines whether the set data sites are valid
        /// </summary>
        public bool Validate(byte siteMap)
        {
            return true;
        }

        /// <summary>
        /// Returns the site properties as a bool array [8]
        /// </summary>
        /// <returns>A bool[] of size 8 with the site set states</returns>
        public bool[] GetSites()
        {
            // Index 0 is Site1.
            return new[] { Site1, Site2, Site3, Site4, Site5, Site6, Site7, Site8 };
        }

        /// <summary>
        /// Returns the flag as a byte
        /// </summary>
        public byte ToByte()
        {
            // Shifting left before each add lets the first enumerated bit end up most significant.
            // For example, 0x05 (sites 1 and 3) gives 0x05 again.
            int result = 0;
            foreach (bool b in map)
            {
                result <<= 1;
                if (b)
                    result++;
            }
            return (byte)result;
        }

        /// <summary>
        /// Returns the site map as a IEnumerable array
        /// </summary>
        public int[] ToArray()
        {
            List<int> result = new List<int>();
            if (Site1) result.Add(1);
            if (Site2) result.Add(2);
            if (Site3) result.Add(3);
            if (Site4) result.Add(4);
            if (Site5) result.Add(5);
            if (Site6) result.Add(6);
            if (Site7) result.Add(7);
            if (Site8) result.Add(8);
            return result.ToArray();
        }

        public override string ToString()
        {
            // Set sites are listed in ascending order, separated by commas, e.g. "1,3". An empty
            // map gives an empty string.
            StringBuilder result = new StringBuilder();
            if (Site1) result.Append("1,");
            if (Site2) result.Append("2,");
            if (Site3) result.Append("3,");
            if (Site4) result.Append("4,");
            if (Site5) result.Append("5,");
            if (Site6) result.Append("6,");
            if (Site7) result.Append("7,");
            if (Site8) result.Append("8,");
            string res = result.ToString();
            // Removes the trailing comma.
            if (res.Length > 0)
                res = res.Remove(res.Length - 1);
            return res;
        }

        /// <summary>
        /// Contains sensor data from sensor site 1
        /// </summary>
        public bool Site1 { get; private set; }

        /// <summary>
        /// Contains sensor data from sensor site 2
        /// </summary>
        public bool Site2 { get; private set; }

        /// <summary>
        /// Contains sensor data from sensor site 3
        /// </summary>
        public bool Site3 { get; private set; }

        /// <summary>
        /// Contains sensor data from sensor site 4
        /// </summary>
        public bool Site4 { get; private set; }

        /// <summary>
        /// Contains sensor data from sensor site 5
        /// </summary>
        public bool Site5 { get; private set; }

        /// <summary>
        /// Contains sensor data from sensor site 6
        /// </summary>
        public bool Site6 { get; private set; }

        /// <summary>
        /// Contains sensor data from sensor site 7
        /// </summary>
        public bool Site7 { get; private set; }

        /// <summary>
        /// Contains sensor data from sensor site 8
        /// </summary>
        public bool Site8 { get; private set; }
    }
}
