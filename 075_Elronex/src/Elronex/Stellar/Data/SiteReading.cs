/*
 * Holds one timestamped 16-bit reading for a site and a reading kind. Readings sort by site and
 * then by kind.
 */
using System;
using System.Globalization;

namespace Elronex.Stellar.Data
{
    public class SiteReading : IComparable<SiteReading>
    {
        public DateTime Timestamp { get; set; }
        public int Kind { get; set; }
        public int Site { get; set; }
        public Int16 Reading { get; set; }

        /// <summary>
        /// Key has no separator between the two numbers. Site 1 with kind 12 and site 11 with kind
        /// 2 both give "112".
        /// </summary>
        public string Key { get { return Site.ToString(CultureInfo.CurrentCulture) + Kind.ToString(CultureInfo.CurrentCulture); } }

        public override string ToString()
        {
            return Reading.ToString();
        }

        #region IComparable<SiteReading> Members

        /// <summary>
        /// Only Site and Kind are compared, so two readings with different times or values still
        /// compare as 0. A null other throws.
        /// </summary>
        int IComparable<SiteReading>.CompareTo(SiteReading other)
        {
            if (Site == other.Site)
            {
                if (Kind == other.Kind)
                {
                    return 0;
                }
                else if (Kind > other.Kind)
                {
                    return 1;
                }
                else return -1;
            }
            else if (Site > other.Site)
            {
                return 1;
            }
            else return -1;
        }

        #endregion
    }
}
