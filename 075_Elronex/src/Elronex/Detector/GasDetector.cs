using System;
using System.Globalization;

namespace Elronex.Detector
{
    /// <summary>
    /// One instrument model of the embedded device list (devices.xml): its model name, the header
    /// byte its frames start with, how many log records one download block holds, and whether it
    /// keeps a periodic log. FirmwareRevision is filled in from the connected unit.
    /// </summary>
    public class GasDetector
    {
        public static readonly GasDetector Unknown = new GasDetector(ModelNames.Unknown, ModelNames.Unknown, "0", 25, false, 0);

        public GasDetector(string name, string friendlyName, string id, byte maxRecords, bool supportsPeriodic, int portLatency)
        {
            ModelName = name;
            FriendlyName = friendlyName;
            // The id is the header byte, written either as decimal or as 0x.. hex.
            InstrumentHeader = id.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? byte.Parse(id.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                : byte.Parse(id, CultureInfo.InvariantCulture);
            MaxRecords = maxRecords;
            SupportsPeriodic = supportsPeriodic;
            PortLatency = portLatency;
        }

        public string ModelName { get; private set; }

        public string FriendlyName { get; private set; }

        public byte InstrumentHeader { get; private set; }

        public byte MaxRecords { get; private set; }

        public bool SupportsPeriodic { get; private set; }

        public int PortLatency { get; private set; }

        public decimal FirmwareRevision { get; set; }

        public bool Is(string model)
        {
            return ModelName.Equals(model);
        }

        /// <summary>
        /// The single-gas ALTAIR keeps no general options, alarm options or data log settings.
        /// </summary>
        public bool HasGeneralOptions()
        {
            return !Is(ModelNames.Altair) && !Is(ModelNames.Unknown);
        }

        public bool HasAlarmOptions()
        {
            return !Is(ModelNames.Altair) && !Is(ModelNames.Unknown);
        }

        public bool HasDatalogOptions()
        {
            return SupportsPeriodic;
        }

        public override string ToString()
        {
            return FriendlyName;
        }
    }
}
