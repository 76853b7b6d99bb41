/*
 * Holds a node's device name, device type, version and version suffix, each read under ReadLock
 * and stored through SetPropertyIfChanged. ToProtoBuf packs these into a TelemetryStateNodeInfo,
 * turning the version into a short text by dropping trailing zero parts and appending the suffix.
 * FromProtoBuf does the reverse, splitting that text back into a Version and a suffix with
 * VersionHelper.
 */
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using System;

namespace Elronex.AlphaService.Telemetry
{
    /// <summary>
    /// Represents an external telemetry service interface
    /// </summary>
    public class TelemetryNodeInfo : SynchonizedNotifyPropertyChangedBase, ITelemetryNodeInfo
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TelemetryNodeInfo"/> class.
        /// </summary>
        public TelemetryNodeInfo()
        {
            // new Version() has Major and Minor 0 and Build and Revision -1, so VersionToString
            // returns just the suffix until a real version is set.
            _deviceVersion = new Version();
        }
        #endregion

        #region Product Name member

        private string _deviceName;
        /// <summary>
        /// Gets the version name of the external service interface
        /// </summary>
        public string DeviceName
        {
            get { using (ReadLock.Acquire()) return _deviceName; }
            set
            {
                SetPropertyIfChanged(() => DeviceName, ref _deviceName, value);
            }
        }
        #endregion

        #region Version Number member

        private Version _deviceVersion;
        /// <summary>
        /// Gets the version number of the external service interface
        /// </summary>
        public Version DeviceVersion
        {
            get { using (ReadLock.Acquire()) return _deviceVersion; }
            set
            {
                SetPropertyIfChanged(() => DeviceVersion, ref _deviceVersion, value);
            }
        }
        #endregion

        #region Version Suffix member

        private string _deviceVersionSuffix;
        /// <summary>
        /// Gets the version suffix of the external service interface
        /// </summary>
        public string DeviceVersionSuffix
        {
            get { using (ReadLock.Acquire()) return _deviceVersionSuffix; }
            set
            {
                SetPropertyIfChanged(() => DeviceVersionSuffix, ref _deviceVersionSuffix, value);
            }
        }
        #endregion

        private TelemetryNodeInfoDeviceType _deviceType;
        public TelemetryNodeInfoDeviceType DeviceType
        {
            get { using (ReadLock.Acquire()) return _deviceType; }
            set
            {
                SetPropertyIfChanged(() => DeviceType, ref _deviceType, value);
            }
        }

        /// <summary>
        /// Version converted to <c>string</c>.
        /// </summary>
        /// <value>
        /// The version to string.
        /// </value>
        public string VersionToString
        {
            get
            {
                var toString = string.Empty;

                if (DeviceVersion.Revision > 0)
                {
                    // major.minor.build.rev
                    toString = string.Format("{0}.{1}.{2}.{3}",
                        DeviceVersion.Major, DeviceVersion.Minor, DeviceVersion.Build, DeviceVersion.Revision);
                }
                else if (DeviceVersion.Build > 0)
                {
                    // major.minor.build
                    toString = string.Format("{0}.{1}.{2}", DeviceVersion.Major, DeviceVersion.Minor, DeviceVersion.Build);
                }
                else if (DeviceVersion.Minor > 0)
                {
                    // major.minor
                    toString = string.Format("{0}.{1}", DeviceVersion.Major, DeviceVersion.Minor);
                }
                else if (DeviceVersion.Major > 0)
                {
                    // major
                    toString = string.Format("{0}", DeviceVersion.Major);
                }

                // The suffix is appended directly, with no separator. When the suffix is null,
                // string concatenation adds nothing.
                return toString + DeviceVersionSuffix;
            }
        }

        public TelemetryStateNodeInfo ToProtoBuf()
        {
            using (ReadLock.Acquire())
            {
                // The device type is converted by its numeric value, so both enums must keep
                // matching member values.
                return new TelemetryStateNodeInfo
                {
                    device_name = _deviceName,
                    device_type = (TelemetryStateNodeInfo.TelemetryStateNodeInfoDeviceType)_deviceType,
                    device_version = VersionToString
                };
            }
        }

        public void FromProtoBuf(TelemetryStateNodeInfo protoBuf, bool isReplay)
        {
            using (WriteLock.Acquire())
            {
                // The assignments run while the write lock is held, so a reader never sees a
                // half-updated set of values.
                DeviceName = protoBuf.device_name;
                DeviceType = (TelemetryNodeInfoDeviceType)protoBuf.device_type;
                // If the version text cannot be parsed, the catch falls back to an empty Version
                // and an empty suffix rather than letting the exception escape. A bad version text
                // then serializes back as an empty string.
                try
                {
                    string suffix;
                    DeviceVersion = VersionHelper.CreateFromString(protoBuf.device_version, out suffix);
                    DeviceVersionSuffix = suffix;
                }
                catch
                {
                    DeviceVersion = new Version();
                    DeviceVersionSuffix = string.Empty;
                }
            }
        }
    }
}
