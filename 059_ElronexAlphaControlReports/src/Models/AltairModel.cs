/*
 * Models Altair devices and their logged messages for a history report. Each log entry builds its
 * event line from the gas name, a resource text looked up by key, and either its value or a
 * terminated-or-confirmed text. Each device collects its entries and lists the distinct gas names
 * found in them.
 */
using Elronex.AlphaControl.Reports.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Elronex.AlphaControl.Reports.Models
{
    public class AltairLogModel
    {
        public DateTime Timestamp { get; set; }

        public string EventText { get => GetEventText(); }

        /// <summary>
        /// Builds "GasName: text value"; for GasName "CO", a key whose text is "Alarm" and
        /// DisplayValue "35 ppm", the line is "CO: Alarm 35 ppm". ResourceManager.GetString throws
        /// ArgumentNullException on a null ResourceKey, and an unknown key returns null, which
        /// formats as empty.
        /// </summary>
        private string GetEventText()
        {
            // Either flag puts the terminated-or-confirmed resource text in place of DisplayValue.
            if (Confirmed || Ended)
            {
                return string.Format("{0}: {1} {2}", GasName, Resources.ResourceManager.GetString(ResourceKey), Resources.Altair5History_AlarmTerminatedOrConfirmed);
            }

            // Default display with value
            return string.Format("{0}: {1} {2}", GasName, Resources.ResourceManager.GetString(ResourceKey), DisplayValue);
        }

        public string DisplayValue { get; set; }

        public string GasName { get; set; }

        public int Type { get; set; }

        public bool Confirmed { get; set; }

        public bool Ended { get; set; }

        public int Severity { get; set; }

        public string ConfirmedUser { get; set; }

        public DateTime? CreatedAt { get; set; }

        public string ResourceKey { get; set; }
    }

    public class AltairModel
    {
        public int AltairSerialNumber { get; set; }

        public string NameAlphaScout { get; set; }

        public string AlphaScoutSerialNo { get; set; }

        public List<AltairLogModel> MessageDataSets { get; set; }

        public string Team { get; set; }

        public DateTime? LoginAt { get; set; }

        public string SensorNames { get => GetSensorNames(); }

        /// <summary>
        /// Returns the distinct non-empty gas names in the order first seen, joined by ", ":
        /// entries H2S, CO, H2S and "" give "H2S, CO". Throws if MessageDataSets has been set to
        /// null.
        /// </summary>
        private string GetSensorNames()
        {
            var tmpSensorNames = string.Empty;

            if (MessageDataSets.Any())
            {
                var result = new Dictionary<string, byte>();
                var sb = new StringBuilder();
                foreach (var item in MessageDataSets)
                {
                    // The dictionary serves only as a set of names already seen; its byte values
                    // are never read.
                    if (!string.IsNullOrEmpty(item.GasName) && !result.ContainsKey(item.GasName))
                    {
                        sb.AppendFormat("{0}, ", item.GasName);
                        result.Add(item.GasName, 0);
                    }
                }

                result.Clear();
                tmpSensorNames = sb.ToString();
                // Every name is followed by ", ", so the last comma is always the trailing
                // separator, and cutting there removes it.
                if (tmpSensorNames.LastIndexOf(',') != -1)
                {
                    tmpSensorNames = tmpSensorNames.Remove(tmpSensorNames.LastIndexOf(','));
                }
            }

            return tmpSensorNames;
        }

        public AltairModel()
        {
            MessageDataSets = new List<AltairLogModel>();
        }
    }
}
