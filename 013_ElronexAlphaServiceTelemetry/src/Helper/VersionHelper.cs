using System;
using System.Text.RegularExpressions;

namespace Elronex.AlphaService.Telemetry.Helper
{
    /// <summary>
    /// Helper that extends System.Version to support alpha specific version strings
    /// </summary>
    public static class VersionHelper
    {
        #region private fields
        /// <summary>
        /// Anchored at the start only, so "7.4.401_a00" matches "7.4.401" and the rest is left for
        /// the suffix.
        /// </summary>
        private const string REGEX_VERSION = @"^[0-9]\d*(\.[0-9]\d*)*"; // positive number without comma 12.34.5667
        private static readonly Regex _regExVersion = new Regex(REGEX_VERSION, RegexOptions.Singleline);
        #endregion

        /// <summary>
        /// Creates a version object from a version string
        /// </summary>
        /// <param name="versionString">version as string</param>
        /// <returns>The build version</returns>
        /// <remarks>
        /// This method removes any alpha specific version strings like 7.4.401_a00
        /// </remarks>
        public static Version CreateFromString(string versionString)
        {
            string versionSuffix;
            return CreateFromString(versionString, out versionSuffix);
        }

        /// <summary>
        /// Creates a version object from a version string
        /// </summary>
        /// <param name="versionString">version as string</param>
        /// <param name="versionSuffix">If version string contains a suffix this parameter contains it</param>
        /// <returns>The build version</returns>
        /// <remarks>
        /// This method removes any alpha specific version strings like 7.4.401_a00
        /// </remarks>
        public static Version CreateFromString(string versionString, out string versionSuffix)
        {
            string cleanedVersionString = string.Empty;
            string suffixVersionString = string.Empty;

            if (!String.IsNullOrEmpty(versionString))
            {
                // A string that does not start with a digit leaves the cleaned version empty.
                var match = _regExVersion.Match(versionString);
                if (match.Success)
                {
                    cleanedVersionString = match.Value;
                }
                // Replace removes every occurrence of the matched text, not just the leading one;
                // with an empty match the whole input becomes the suffix.
                suffixVersionString = versionString.Replace(cleanedVersionString, string.Empty);
            }

            // System.Version needs at least two parts, so "7" becomes "7.0"; an empty or null
            // input becomes ".0".
            if (!cleanedVersionString.Contains("."))
            {
                cleanedVersionString += ".0";
            }

            versionSuffix = suffixVersionString;

            // Throws when the cleaned string is ".0" or has more than four parts or a part out of
            // int range.
            Version version = new Version(cleanedVersionString);
            return version;
        }
    }
}
