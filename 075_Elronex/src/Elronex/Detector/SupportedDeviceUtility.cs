/*
 * Translates between the SupportedDevice enum and the model-name strings in ModelNames, in both
 * directions, and checks whether a name or enum value is recognised. GetModelName feeds
 * DetectorMeta.LoadDetector, and ToSupportedDevice, an extension on string, turns names back into
 * enum values. The two switches are kept by hand, so a new model needs a constant, an IsDefined
 * check and a case in each switch.
 */
using System;

namespace Elronex.Detector
{
    public static class SupportedDeviceUtility
    {
        /// <summary>
        /// Only checks membership in the ModelNames constants; it says nothing about whether the
        /// manifest lists that name.
        /// </summary>
        public static bool IsDefined(string deviceName)
        {
            return ModelNames.IsDefined(deviceName);
        }

        /// <summary>
        /// False exactly when GetModelName falls to its default branch, as for
        /// SupportedDevice.Unknown or an integer cast to the enum that has no case.
        /// </summary>
        public static bool IsDefined(SupportedDevice device)
        {
            return GetModelName(device) != ModelNames.Unknown;
        }

        /// <summary>
        /// The returned strings are the keys compared against GasDetector.ModelName in
        /// DetectorMeta.
        /// </summary>
        public static String GetModelName(SupportedDevice device)
        {
            switch (device)
            {
                case SupportedDevice.Solaris:
                    return ModelNames.Solaris;
                case SupportedDevice.Altair:
                    return ModelNames.Altair;
                case SupportedDevice.AltairPro:
                    return ModelNames.AltairPro;
                case SupportedDevice.FiveStar:
                    return ModelNames.FiveStar;
                case SupportedDevice.Orion:
                    return ModelNames.Orion;
                case SupportedDevice.OrionG:
                    return ModelNames.OrionG;
                case SupportedDevice.OrionP:
                    return ModelNames.OrionP;
                case SupportedDevice.Sirius:
                    return ModelNames.Sirius;
                case SupportedDevice.Altair4:
                    return ModelNames.AltairFour;
                case SupportedDevice.Altair4X:
                    return ModelNames.AltairFourX;
                case SupportedDevice.Altair5:
                    return ModelNames.AltairFive;
                case SupportedDevice.Altair5X:
                    return ModelNames.AltairFiveX;
                case SupportedDevice.Altair5Ir:
                    return ModelNames.AltairFiveIr;
                case SupportedDevice.Altair5XIr:
                    return ModelNames.AltairFiveXIr;
                case SupportedDevice.Altair5Pid:
                    return ModelNames.AltairFivePid;
                case SupportedDevice.Altair2X:
                    return ModelNames.AltairTwoX;
                case SupportedDevice.Default:
                    return ModelNames.Default;
                // Any enum value not listed above, including values outside the enum, maps to
                // UNKNWN rather than throwing.
                default:
                    return ModelNames.Unknown;
            }
        }

        /// <summary>
        /// Trims surrounding whitespace, then matches exactly and case-sensitively: " ALT4X "
        /// becomes Altair4X, while "alt4x" becomes Unknown. A null string throws
        /// NullReferenceException from Trim.
        /// </summary>
        public static SupportedDevice ToSupportedDevice(this String modelName)
        {
            // Starts as Unknown, so any branch that assigns nothing leaves that value.
            var retVal = SupportedDevice.Unknown;
            switch (modelName.Trim())
            {
                case ModelNames.Altair:
                    retVal = SupportedDevice.Altair;
                    break;
                case ModelNames.AltairFour:
                    retVal = SupportedDevice.Altair4;
                    break;
                case ModelNames.AltairFourX:
                    retVal = SupportedDevice.Altair4X;
                    break;
                case ModelNames.AltairPro:
                    retVal = SupportedDevice.AltairPro;
                    break;
                case ModelNames.FiveStar:
                    retVal = SupportedDevice.FiveStar;
                    break;
                case ModelNames.Orion:
                    retVal = SupportedDevice.Orion;
                    break;
                case ModelNames.OrionG:
                    retVal = SupportedDevice.OrionG;
                    break;
                case ModelNames.OrionP:
                    retVal = SupportedDevice.OrionP;
                    break;
                case ModelNames.Sirius:
                    retVal = SupportedDevice.Sirius;
                    break;
                case ModelNames.AltairFive:
                    retVal = SupportedDevice.Altair5;
                    break;
                case ModelNames.AltairFiveIr:
                    retVal = SupportedDevice.Altair5Ir;
                    break;
                case ModelNames.AltairFivePid:
                    retVal = SupportedDevice.Altair5Pid;
                    break;
                case ModelNames.AltairFiveX:
                    retVal = SupportedDevice.Altair5X;
                    break;
                case ModelNames.AltairFiveXIr:
                    retVal = SupportedDevice.Altair5XIr;
                    break;
                case ModelNames.Solaris:
                    retVal = SupportedDevice.Solaris;
                    break;
                case ModelNames.AltairTwoX:
                    retVal = SupportedDevice.Altair2X;
                    break;
                case ModelNames.Default:
                    break;
                default:
                    retVal = SupportedDevice.Unknown;
                    break;

            }
            return retVal;
        }
    }
}
