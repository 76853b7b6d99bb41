/*
 * Builds EEPROM write requests for M1 device settings. Each request is a primary StorageAccess
 * entry that also carries the target device address, plus an AdditionalSettings list of further
 * entries. CreateRegionCode makes the primary request with the address, and the instance Create
 * methods then append logon method, fallback time, lost link indication or configuration name
 * entries to that list. The static helpers fill in key, type and value, and every entry they build
 * targets TargetEnum.eEEPROM.
 */
using System.Collections.Generic;
using System.Text;
using ELRONEX.Scba.M1;

namespace Elronex.Device.M1.Bt
{
    public class M1StorageAccessWriteRequest : StorageAccess
    {
        /// <summary>
        /// Set only by the private CreateInt32 overload; an instance made with the public
        /// constructor keeps the default 0.
        /// </summary>
        public ulong Address { get; private set; }
        /// <summary>
        /// Readonly, but the getter returns this same list, so callers can add or remove entries
        /// directly as well as through the Create methods.
        /// </summary>
        private readonly List<StorageAccess> additionalSettings = new List<StorageAccess>();
        public List<StorageAccess> AdditionalSettings { get { return additionalSettings; } }

        public M1StorageAccessWriteRequest()
            : base()
        {

        }

        /// <summary>
        /// The region code becomes the primary entry itself, so it is the only setting here that
        /// comes with an address.
        /// </summary>
        public static M1StorageAccessWriteRequest CreateRegionCode(ExtendedDeviceInfo.RegionCodeEnum newRegionCode, ulong address)
        {
            return CreateInt32(StorageKey_RegionCode, (int)newRegionCode, address);
        }

        const uint StorageKey_RegionCode = 163;
        const uint StorageKey_LogonMethod = 169;
        const uint StorageKey_FallbackTime = 170;
        const uint StorageKey_LostLinkIndication = 166;
        const uint StorageKey_ConfigurationName = 168;

        public void CreateLogonMethod(int logonMethod)
        {
            AdditionalSettings.Add(CreateInt32(StorageKey_LogonMethod, logonMethod));
        }

        public void CreateFallbackTime(int fallbackTime)
        {
            AdditionalSettings.Add(CreateInt32(StorageKey_FallbackTime, fallbackTime));
        }

        public void CreateLostLinkIndication(int lostLinkIndication)
        {
            AdditionalSettings.Add(CreateInt32(StorageKey_LostLinkIndication, lostLinkIndication));
        }

        public void CreateConfigurationName(string configurationName)
        {
            AdditionalSettings.Add(CreateBuffer(StorageKey_ConfigurationName, configurationName));
        }

        /// <summary>
        /// Unlike the public overload, this one returns the request subtype so that Address can be
        /// set.
        /// </summary>
        private static M1StorageAccessWriteRequest CreateInt32(uint storageKey, int valueInt32, ulong address)
        {
            return new M1StorageAccessWriteRequest()
            {
                target = TargetEnum.eEEPROM,
                storageKey = storageKey,
                type = ELRONEX.Scba.M1.StorageAccess.TypeEnum.INT32,
                valueInt32 = valueInt32,
                Address = address
            };
        }

        /// <summary>
        /// Returns a plain StorageAccess without an address, suitable for AdditionalSettings.
        /// </summary>
        public static StorageAccess CreateInt32(uint storageKey, int valueInt32)
        {
            return new StorageAccess()
            {
                target = TargetEnum.eEEPROM,
                storageKey = storageKey,
                type = ELRONEX.Scba.M1.StorageAccess.TypeEnum.INT32,
                valueInt32 = valueInt32
            };
        }

        public static StorageAccess CreateDouble(uint storageKey, double valueDouble)
        {
            return new StorageAccess()
            {
                target = TargetEnum.eEEPROM,
                storageKey = storageKey,
                type = ELRONEX.Scba.M1.StorageAccess.TypeEnum.DOUBLE,
                valueDouble = valueDouble
            };
        }

        /// <summary>
        /// Encoding.ASCII turns each character outside ASCII into '?', and a null name throws
        /// ArgumentNullException.
        /// </summary>
        static StorageAccess CreateBuffer(uint storageKey, string valueBuffer)
        {
            return new StorageAccess()
            {
                target = TargetEnum.eEEPROM,
                storageKey = storageKey,
                type = ELRONEX.Scba.M1.StorageAccess.TypeEnum.BUFFER,
                valueBuffer = System.Text.Encoding.ASCII.GetBytes(valueBuffer)
            };
        }
    }
}
