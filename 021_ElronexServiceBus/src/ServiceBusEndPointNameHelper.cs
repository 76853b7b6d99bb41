/*
 * Joins and splits dotted endpoint names using a single '.' delimiter; the class offers only
 * static helpers, and its constructor is protected.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Elronex.ServiceBus
{
    public class ServiceBusEndPointNameHelper
    {
        public static readonly char Delimiter = '.';

        protected ServiceBusEndPointNameHelper()
        {
        }

        public static string Concat(params string[] parts)
        {
            return Concat(new List<string>(parts));
        }

        public static string Concat(IEnumerable<string> parts)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string item in parts)
            {
                // The delimiter is added only once sb holds text, so leading empty parts vanish:
                // {"", "b"} yields "b".
                if (sb.Length > 0)
                { 
                    sb.Append(Delimiter);
                }

                sb.Append(item);
            }

            // Trim strips whitespace only at the ends of the joined result, not around each part:
            // {"a", "b "} gives "a.b".
            return sb.ToString().Trim();
        }

        public static IEnumerable<string> Split(string endpointName)
        {
            // Empty segments are kept, so "a..b" splits into three parts; a null name throws.
            return endpointName.Split(Delimiter);
        }
    }
}
