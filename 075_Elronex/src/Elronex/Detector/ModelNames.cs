/*
 * Holds the fixed model-name strings shared by the manifest, the SupportedDevice mapping and
 * detector lookups, and tests whether a string is one of them.
 */
namespace Elronex.Detector
{
    public static class ModelNames
    {
        public const string Solaris = "SOLARS";
        public const string Altair = "ALTAIR";
        public const string AltairPro = "ALTPRO";
        public const string FiveStar = "5-STAR";
        public const string Orion = "ORION";
        public const string OrionG = "ORIONG";
        public const string OrionP = "ORIONP";
        public const string Sirius = "SIRIUS";
        public const string AltairFour = "ALT4";
        public const string AltairFourX = "ALT4X";
        public const string AltairFive = "ALT5";
        public const string AltairFiveX = "ALT5X";
        public const string AltairFiveXPid = "ALT5XPID";
        public const string AltairFiveXIr = "A5X-IR";
        public const string AltairFiveIr = "ALT-IR";
        public const string AltairFivePid = "ALT5PD";
        /// <summary>
        /// DEFALT names the fallback entry that DetectorMeta.LoadDetector returns when no model
        /// name matches.
        /// </summary>
        public const string Default = "DEFALT";
        /// <summary>
        /// UNKNWN is what SupportedDeviceUtility.GetModelName gives for an enum value it has no
        /// case for, and IsDefined(SupportedDevice) tests against it.
        /// </summary>
        public const string Unknown = "UNKNWN";
        public const string AltairTwoX = "ALT2X";        

        /// <summary>
        /// Returns true for all nineteen constants, including DEFALT and UNKNWN, so manifest
        /// entries with either name are loaded. The comparison is ordinal and case-sensitive with
        /// no trimming: "alt4" or "ALT4 " gives false, and a null name throws
        /// NullReferenceException.
        /// </summary>
        public static bool IsDefined(string name)
        {
            if (name.Equals(Solaris))
                return true;
            if (name.Equals(Altair))
                return true;
            if (name.Equals(AltairPro))
                return true;
            if (name.Equals(FiveStar))
                return true;
            if (name.Equals(Orion))
                return true;
            if (name.Equals(OrionG))
                return true;
            if (name.Equals(OrionP))
                return true;
            if (name.Equals(Sirius))
                return true;
            if (name.Equals(AltairFour))
                return true;
            if (name.Equals(AltairFourX))
                return true;
            if (name.Equals(AltairFive))
                return true;
            if (name.Equals(AltairFiveXPid))
                return true;
            if (name.Equals(AltairFiveX))
                return true;
            if (name.Equals(AltairFiveXIr))
                return true;
            if (name.Equals(AltairFiveIr))
                return true;
            if (name.Equals(AltairFivePid))
                return true;
            if (name.Equals(AltairTwoX))
                return true;
            if (name.Equals(Default))
                return true;
            if (name.Equals(Unknown))
                return true;

            return false;
        }        
    }
}
