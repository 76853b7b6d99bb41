/*
 * Flattens a periodic datalog table into a list of RpChartMatrixData rows for a chart or matrix
 * report. For each record, it first checks that every sensor site in the table lies within 1 to
 * MaximumNumberOfChannels. For each sensor it then adds an average row and a peak row when they
 * are enabled. It adds response-factor and compound rows when the record carries RF data, and it
 * always adds a temperature row. Readings of 32767 or more are shown as "***".
 * GetMeasureTypeString turns a reading type into the localized label stored in each row.
 */
using System;
using System.Collections.Generic;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;
using Elronex.Link.Elronex.Stellar.Data;

namespace Elronex.Link.Reports.ReportObjects
{
    /// <summary>
    /// Normalize the PeriodicReportRecord to obtain the information for a report;
    /// </summary>
    public static class PeriodicConverter
    {
        /// <summary>
        /// Sensor sites run from 1 up to this value. The RF rows reuse it as their site number, so
        /// their gas label becomes "VOC(6)".
        /// </summary>
        const int MaximumNumberOfChannels = 6;

        /// <summary>
        /// Returns an empty string for any ReadingType other than Avg, Max, Min or Peak.
        /// </summary>
        public static string GetMeasureTypeString(Stellar.ReadingType meas)
        {
            string name = string.Empty;
            switch (meas)
            {
                case Stellar.ReadingType.Avg:
                    name = Internationalization.ResourceStrings.GetString("resAvg");
                    break;

                case Stellar.ReadingType.Max:
                    name = Internationalization.ResourceStrings.GetString("resMax");
                    break;

                case Stellar.ReadingType.Min:
                    name = Internationalization.ResourceStrings.GetString("resMin");
                    break;

                case Stellar.ReadingType.Peak:
                    name = Internationalization.ResourceStrings.GetString("resPeak");
                    break;
            }
            return name;
        }

        public static List<RpChartMatrixData> GetMatrix(PeriodicRecordTable realLog, DatalogOptions datalogOptions)
        {
            List<RpChartMatrixData> list = new List<RpChartMatrixData>();
            string rf = Internationalization.ResourceStrings.GetString("resRF");
            string voc = Internationalization.ResourceStrings.GetString("resGasName");
            // Falls back to fixed English labels when the resource lookup returns null or empty.
            if (string.IsNullOrEmpty(rf))
                rf = "RF";
            if (string.IsNullOrEmpty(voc))
                voc = "Compound";

            foreach (KeyValuePair<Int32, IRecordable> kvp in realLog.Records)
            {
                // The cast expects every record in the table to be a PeriodicRecordRow. Any other
                // IRecordable throws InvalidCastException.
                PeriodicRecordRow record = (PeriodicRecordRow)kvp.Value;
                // The check depends only on the table's sensor list, so either every record of the
                // table is converted or none is.
                if (RecordIsValid(record, realLog))
                {
                    foreach (var sens in realLog.Sensors)
                    {
                        string str = "***";
                        // Either condition is enough. A sensor whose MeasureTypeA is Min gets an
                        // average row even when averaging is disabled.
                        if (datalogOptions.AverageEnable || sens.MeasureTypeA == Stellar.ReadingType.Min)
                        {
                            // Sites are 1-based but reading slots are 0-based, so site 3 reads
                            // slot 2.
                            double value = record.GetAverageRdg(sens.Site - 1);
                            // Values at or above 32767 count as no valid reading. Other values are
                            // rounded to two decimals and formatted in the current culture, for
                            // example 12.3456 becomes "12.35".
                            str = value >= 32767d ? "***" : Math.Round(value, 2).ToString();
                            var newMatrix = RpChartMatrixData.New(record.TimeStamp, str, sens.SensorInfo.CellTypeName, sens.Site, GetMeasureTypeString(sens.MeasureTypeA), MeasurementType.Average);
                            list.Add(newMatrix);
                        }

                        str = "***";
                        // Same rule as the average row: a sensor whose MeasureTypeB is Max gets a
                        // peak row even when peak logging is disabled.
                        if (datalogOptions.PeakEnable || sens.MeasureTypeB == Stellar.ReadingType.Max)
                        {
                            double value = record.GetPeakRdg(sens.Site - 1);
                            str = value >= 32767d ? "***" : Math.Round(value, 2).ToString();
                            var newMatrix = RpChartMatrixData.New(record.TimeStamp, str, sens.SensorInfo.CellTypeName, sens.Site, GetMeasureTypeString(sens.MeasureTypeB), MeasurementType.Peak);
                            list.Add(newMatrix);
                        }
                    }

                    if (record.HasRfData())
                    {
                        var rpRecord = record.GetResponseFactorRecord();

                        double dblRf = rpRecord.Rf;
                        string rfString = rpRecord.VOC;
                        // The RF value is rounded like the sensor readings. The compound row below
                        // puts the compound name, not a number, in its Reading. Both rows are
                        // categorized as Peak.
                        var rfMatrix = RpChartMatrixData.New(record.TimeStamp, Math.Round(dblRf, 2).ToString(), "VOC", MaximumNumberOfChannels, rf, MeasurementType.Peak);
                        list.Add(rfMatrix);
                        var rcMatrix = RpChartMatrixData.New(record.TimeStamp, rfString, "VOC", MaximumNumberOfChannels, voc, MeasurementType.Peak);
                        list.Add(rcMatrix);
                    }

                    // Also add temperature data
                    double dblTemp = record.Temperature;
                    string strTemp = Math.Round(dblTemp, 2).ToString();
                    // Site 0 leaves the gas label as the bare degree caption with no site suffix,
                    // and the measure label is empty.
                    var tempMatrix = RpChartMatrixData.New(record.TimeStamp, strTemp, global::Elronex.Internationalization.ResourceStrings.GetString("resDegCelcius"), 0, string.Empty, MeasurementType.Temperature);
                    list.Add(tempMatrix);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns false as soon as any sensor's site is outside 1 to MaximumNumberOfChannels. An
        /// empty sensor list returns true.
        /// </summary>
        static bool RecordIsValid(PeriodicRecordRow prow, PeriodicRecordTable table)
        {
            foreach (var sens in table.Sensors)
            {
                if (sens.Site < 1 || sens.Site > MaximumNumberOfChannels)
                    return false;
            }
            return true;
        }
    }
}
