using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.IO;
using Microsoft.Reporting.WinForms;
using Elronex.Link.Elronex.Stellar.Data;
using Elronex.Link.Reports.ReportObjects;
using Elronex.Internationalization;

namespace Elronex.Link.Reports
{
    /// <summary>
    /// This class is used to prepare and display any report. Most report
    /// generation consists of the same steps that are diddled with slightly.
    /// The common steps are:
    /// 1. Set the report viewer to use the correct report asset.
    /// 2. Set the report viewer to use local processing.
    /// 3. Set the report parameters that are common to any report.
    /// 4. Give the display name of the report that will show up in the report viewer.
    /// 5. Set the custom viewer properties to hide unused features such as the find controls
    /// 6. Set the datasources that the report requires into the viewer.
    ///    (Note: It is possible but unwanted that old datasources could persist in
    ///           the viewer if they are not overwritten or cleared. This must be done
    ///           to get legacy devices to display current reports)
    /// 7. Display the report asset with the assigned parameters and datasources.
    /// </summary>
    public class ReportProvider
    {
        /// <summary>
        /// These fields carry the data of the most recent load to
        /// SessionReport_SubreportProcessing, which runs later while the viewer renders and gets
        /// only a tag from the report. Loading a session or periodic report replaces them.
        /// Subreports therefore read whatever was loaded last, whichever report raised the event.
        /// </summary>
        private static List<RpSessionData> sData;
        private static List<RpChartMatrixData> cMatrix;
        /// <summary>
        /// Used by the general report to give necissary report parameters.
        /// Report parameters are equivelent for variable assignment in programming.
        /// Declared in the report and must be assigned paired with an input declared in this
        /// folder.
        /// </summary>
        /// <returns></returns>
        [System.CLSCompliant(false)]
        public static List<ReportParameter> GenerateGenrlReportParams(Font reportFont)
        {
            ReportParameter rp_Name = new ReportParameter("rp_Name", ResourceStrings.GetString("resName"));
            ReportParameter rp_Serial = new ReportParameter("rp_Serial", ResourceStrings.GetString("resSerial"));
            ReportParameter rp_Model = new ReportParameter("rp_Model", ResourceStrings.GetString("resModel"));
            ReportParameter rp_Device = new ReportParameter("rp_Device", ResourceStrings.GetString("resDevice"));
            ReportParameter rp_Firmware = new ReportParameter("rp_Firmware", ResourceStrings.GetString("resFirmware"));
            ReportParameter rp_Site = new ReportParameter("rp_Site", ResourceStrings.GetString("resSite"));
            ReportParameter rp_Label = new ReportParameter("rp_Label", ResourceStrings.GetString("resLabel"));
            ReportParameter rp_Unit = new ReportParameter("rp_Unit", ResourceStrings.GetString("resUnit"));
            ReportParameter rp_Scale = new ReportParameter("rp_Scale", ResourceStrings.GetString("resScale"));
            ReportParameter rp_LastZero = new ReportParameter("rp_LastZero", ResourceStrings.GetString("resLastZero"));
            ReportParameter rp_LastCal = new ReportParameter("rp_LastCal", ResourceStrings.GetString("resLastCalibration"));
            ReportParameter rp_Gas = new ReportParameter("rp_Gas", ResourceStrings.GetString("resGas"));
            ReportParameter rp_Value = new ReportParameter("rp_Value", ResourceStrings.GetString("resValue"));
            ReportParameter rp_Type = new ReportParameter("rp_Type", ResourceStrings.GetString("resType"));
            ReportParameter rp_Status = new ReportParameter("rp_Status", ResourceStrings.GetString("resStatus"));
            ReportParameter rp_LogoTitle = new ReportParameter("rp_LogoTitle", ResourceStrings.GetString("resLogoTitle"));
            ReportParameter rp_SensorTitle = new ReportParameter("rp_SensorTitle", ResourceStrings.GetString("resSensorTitle"));
            ReportParameter rp_AlarmTitle = new ReportParameter("rp_AlarmTitle", ResourceStrings.GetString("resAlarmTitle"));
            ReportParameter rp_Font = new ReportParameter("rp_Font", reportFont.Name);
            // The size is formatted with the invariant culture, so 10.5 pt is always sent as
            // "10.5" and never as "10,5" under a comma-decimal UI culture.
            ReportParameter rp_FontSizeInPoints = new ReportParameter("rp_FontSizeInPoints", reportFont.SizeInPoints.ToString(NumberFormatInfo.InvariantInfo));
            ReportParameter rp_Company = new ReportParameter("rp_Company", ResourceStrings.GetString("resCompany"));
            ReportParameter rp_Department = new ReportParameter("rp_Department", ResourceStrings.GetString("resDepartment"));
            // Only the first two characters of the culture name are sent; "fr-CA" gives "fr". A
            // culture name shorter than two characters makes Substring throw.
            ReportParameter rp_Language = new ReportParameter("rp_Language", ResourceStrings.GetCurrentResourceCulture().Name.Substring(0, 2));

            // Parameters are matched by name, so the order of this list does not matter. Every
            // name must be declared in each template that receives this list, because
            // SetParameters rejects names the loaded report does not declare.
            List<ReportParameter> parameters = new List<ReportParameter>() { rp_Name, rp_Serial, rp_Model, rp_Device,
                rp_Firmware, rp_Site, rp_Label, rp_Unit, rp_Scale, rp_LastZero, rp_LastCal, rp_Gas, rp_Value, rp_Type,
                rp_Status, rp_LogoTitle, rp_SensorTitle, rp_AlarmTitle, rp_Font, rp_FontSizeInPoints,rp_Company,rp_Department,rp_Language };

            return parameters;
        }
        /// <summary>
        /// Used by the calibration report to give parameters
        /// </summary>
        /// <param name="reportFont"></param>
        /// <returns></returns>
        [System.CLSCompliant(false)]
        public static List<ReportParameter> GenerateCalibrationReportParams(Font reportFont)
        {
            ReportParameter rp_SensorLabel = new ReportParameter("rp_SensorLabel", ResourceStrings.GetString("resSensor"));
            ReportParameter rp_Title = new ReportParameter("rp_Title", ResourceStrings.GetString("resCalTitle"));
            ReportParameter rp_LastZero = new ReportParameter("rp_LastZero", ResourceStrings.GetString("resLastZero"));
            ReportParameter rp_LastCal = new ReportParameter("rp_LastCal", ResourceStrings.GetString("resLastCalibration"));
            ReportParameter rp_LastBump = new ReportParameter("rp_LastBump", ResourceStrings.GetString("resLastBump"));
            ReportParameter rp_FailedCalBumps = new ReportParameter("rp_FailedCalBumps", ResourceStrings.GetString("resFailedCalBumps"));
            ReportParameter rp_Font = new ReportParameter("rp_Font", reportFont.Name);
            ReportParameter rp_FontSizeInPoints = new ReportParameter("rp_FontSizeInPoints", reportFont.SizeInPoints.ToString(NumberFormatInfo.InvariantInfo));
            ReportParameter rp_Name = new ReportParameter("rp_Name", ResourceStrings.GetString("resName"));
            ReportParameter rp_Serial = new ReportParameter("rp_Serial", ResourceStrings.GetString("resSerial"));
            ReportParameter rp_Firmware = new ReportParameter("rp_Firmware", ResourceStrings.GetString("resFirmware"));
            ReportParameter rp_Model = new ReportParameter("rp_Model", ResourceStrings.GetString("resModel"));
            ReportParameter rp_Company = new ReportParameter("rp_Company", ResourceStrings.GetString("resCompany"));
            ReportParameter rp_Department = new ReportParameter("rp_Department", ResourceStrings.GetString("resDepartment"));
            ReportParameter rp_Language = new ReportParameter("rp_Language", ResourceStrings.GetCurrentResourceCulture().Name.Substring(0, 2));

            List<ReportParameter> parameters = new List<ReportParameter>() { rp_SensorLabel, rp_Title,
                rp_LastZero,rp_LastCal,rp_LastBump, rp_FailedCalBumps,rp_Font, rp_FontSizeInPoints,
                rp_Name,rp_Serial,rp_Model,rp_Firmware,rp_Company,rp_Department,rp_Language };
            return parameters;
        }
        /// <summary>
        /// Used by the combined report, which is a tribrid report.
        /// A trible report is equal to three sub reports.
        /// This report generates the labels in each section and the distribution of 
        /// data coming from other systems.
        /// </summary>
        /// <param name="reportFont"></param>
        /// <returns></returns>
        [System.CLSCompliant(false)]
        public static List<ReportParameter> GenerateCombinedReportParams(Font reportFont)
        {
            ReportParameter rp_Font = new ReportParameter("rp_Font", reportFont.Name);
            ReportParameter rp_FontSizeInPoints = new ReportParameter("rp_FontSizeInPoints", reportFont.SizeInPoints.ToString(NumberFormatInfo.InvariantInfo));
            ReportParameter rp_PeriodicLabel = new ReportParameter("rp_PeriodicLabel", ResourceStrings.GetString("resPeriodicReportLabel"));
            ReportParameter rp_EventLabel = new ReportParameter("rp_EventLabel", ResourceStrings.GetString("resEventReportLabel"));
            ReportParameter rp_ReportLabel = new ReportParameter("rp_ReportLabel", ResourceStrings.GetString("resCombinedReportLabel"));
            ReportParameter rp_ChartLabel = new ReportParameter("rp_ChartLabel", ResourceStrings.GetString("resChartLabel"));
            ReportParameter rp_DateLabel = new ReportParameter("rp_DateLabel", ResourceStrings.GetString("resDate"));
            ReportParameter rp_Hours = new ReportParameter("rp_Hours", ResourceStrings.GetString("resHours"));
            ReportParameter rp_EventCode = new ReportParameter("rp_EventCode", ResourceStrings.GetString("resEventCode"));
            ReportParameter rp_EventType = new ReportParameter("rp_EventType", ResourceStrings.GetString("resEventType"));
            ReportParameter rp_Location = new ReportParameter("rp_Location", ResourceStrings.GetString("resLocation"));
            ReportParameter rp_Value = new ReportParameter("rp_Value", ResourceStrings.GetString("resValue"));
            ReportParameter rp_Language = new ReportParameter("rp_Language", ResourceStrings.GetCurrentResourceCulture().Name.Substring(0, 2));

            List<ReportParameter> parameters = new List<ReportParameter>() { rp_Font, rp_FontSizeInPoints,
                rp_EventLabel, rp_PeriodicLabel, rp_ReportLabel, rp_ChartLabel, rp_DateLabel,rp_Hours,
                rp_EventCode, rp_EventType,rp_Location,rp_Value,rp_Language };
            return parameters;
        }
        /// <summary>
        /// Used by the Altair Session report. This is a displayed session
        /// of logged aggregate data and recorded events such as alarms.
        /// </summary>
        /// <param name="reportFont"></param>
        /// <returns></returns>
        [System.CLSCompliant(false)]
        public static List<ReportParameter> GenerateAltairSessionReportParams(Font reportFont)
        {
            ReportParameter rp_Font = new ReportParameter("rp_Font", reportFont.Name);
            ReportParameter rp_FontSizeInPoints = new ReportParameter("rp_FontSizeInPoints", reportFont.SizeInPoints.ToString(NumberFormatInfo.InvariantInfo));
            ReportParameter rp_EventCode = new ReportParameter("rp_EventCode", ResourceStrings.GetString("resEventCode"));
            ReportParameter rp_EventType = new ReportParameter("rp_EventType", ResourceStrings.GetString("resEventType"));
            ReportParameter rp_Location = new ReportParameter("rp_Location", ResourceStrings.GetString("resLocation"));
            ReportParameter rp_Value = new ReportParameter("rp_Value", ResourceStrings.GetString("resValue"));
            ReportParameter rp_Language = new ReportParameter("rp_Language", ResourceStrings.GetCurrentResourceCulture().Name.Substring(0, 2));
            ReportParameter rp_MonthsLeft = new ReportParameter("rp_MonthsLeft", ResourceStrings.GetString("resMonthsLeft"));

            List<ReportParameter> parameters = new List<ReportParameter>() { rp_Font, rp_FontSizeInPoints, rp_MonthsLeft,
                rp_EventCode, rp_EventType,rp_Location,rp_Value,rp_Language };
            return parameters;
        }
        /// <summary>
        /// This is not an entire report. It is instead a section of the 
        /// report that was split from the combined report. This section
        /// displays the periodic data points chosen by the user.
        /// </summary>
        /// <param name="reportFont"></param>
        /// <returns></returns>
        [System.CLSCompliant(false)]
        public static List<ReportParameter> GenerateMatrixParams(Font reportFont)
        {
            ReportParameter rp_Font = new ReportParameter("rp_Font", reportFont.Name);
            ReportParameter rp_FontSizeInPoints = new ReportParameter("rp_FontSizeInPoints", reportFont.SizeInPoints.ToString(NumberFormatInfo.InvariantInfo));
            ReportParameter rp_ReportLabel = new ReportParameter("rp_ReportLabel", ResourceStrings.GetString("resCombinedReportLabel"));
            ReportParameter rp_DateLabel = new ReportParameter("rp_DateLabel", ResourceStrings.GetString("resDate"));
            ReportParameter rp_Language = new ReportParameter("rp_Language", ResourceStrings.GetCurrentResourceCulture().Name.Substring(0, 2));

            List<ReportParameter> parameters = new List<ReportParameter>() { rp_Font, rp_FontSizeInPoints,
                 rp_ReportLabel, rp_DateLabel,rp_Language };
            return parameters;
        }

        /// <summary>
        /// Attaches the Query functions from the Queries.ReportQueries.cs file
        /// to the active report template. Also applies the current font to the
        /// parameter list, the viewer, and any other thing the font can belong to.
        /// </summary>
        /// 
        [System.CLSCompliant(false)]
        public static void LoadGeneralReport(string displayName, ReportViewer viewer,
            List<RpHeader> headerInfo, List<RpSensorData> sensorInfo,
            List<RpAlarmData> alarmData, Font myFont)
        {
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // The name must match the embedded resource exactly, including its repeated namespace
            // prefix. GetManifestResourceStream returns null for a name that matches nothing.
            Stream fileToLoad = assembly.GetManifestResourceStream("Elronex.Link.Elronex.Link.Reports.Reports.GeneralReport.rdlc");
            // SetParameters checks names against the loaded definition, so the definition has to
            // be loaded before the parameters are set.
            viewer.LocalReport.LoadReportDefinition(fileToLoad);
            viewer.ProcessingMode = ProcessingMode.Local;
            viewer.Font = myFont;
            // Replace removes ".elronex" wherever it occurs, not only at the end; "site.elronex"
            // becomes "site".
            viewer.LocalReport.DisplayName = displayName.Replace(".elronex", "");
            SetUniversalViewerProperties(viewer);

            // Each data source name must equal a dataset name declared in the loaded template, or
            // the report finds no data for that dataset.
            ReportDataSource rps_RpHeader = new ReportDataSource("ElronexLogic_RpHeader", headerInfo);
            ReportDataSource rps_RpSensorData = new ReportDataSource("ElronexLogic_RpSensorData", sensorInfo);
            ReportDataSource rps_RpAlarmData = new ReportDataSource("ElronexLogic_RpAlarmData", alarmData);

            viewer.LocalReport.SetParameters(
                GenerateGenrlReportParams(GetCorrectedFont(myFont)));
            viewer.LocalReport.DataSources.Clear();
            viewer.LocalReport.DataSources.Add(rps_RpHeader);
            viewer.LocalReport.DataSources.Add(rps_RpSensorData);
            viewer.LocalReport.DataSources.Add(rps_RpAlarmData);

            CustomReportMessages messages = new CustomReportMessages();
            viewer.Messages = messages;
            viewer.RefreshReport();
        }
        /// <summary>
        /// Attaches the Query functions from the Queries.ReportQueries.cs file
        /// to the active report template. Also applies the current font to the
        /// parameter list, the viewer, and any other thing the font can belong to.
        /// </summary>
        /// 
        [System.CLSCompliant(false)]
        public static void LoadCalReport(string displayName, ReportViewer viewer, List<RpHeader> headerInfo, List<RpCalibration> calibrationInfo, Font myFont)
        {
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string resourceName;
            // Only the first header row picks the template, so headerInfo must hold at least one
            // row. Only the date part of LastBump is compared with the unsupported-timestamp
            // value.
            if (headerInfo[0].LastBump.Date == LastBumpTimestampParameter.UnsupportedLastBumpTimestamp)
                resourceName = "Elronex.Link.Elronex.Link.Reports.Reports.CalibrationReportLegacy.rdlc";
            else
                resourceName = "Elronex.Link.Elronex.Link.Reports.Reports.CalibrationReport.rdlc";
            Stream fileToLoad = assembly.GetManifestResourceStream(resourceName);
            viewer.LocalReport.LoadReportDefinition(fileToLoad);
            viewer.ProcessingMode = ProcessingMode.Local;
            viewer.Font = myFont;
            viewer.LocalReport.DisplayName = displayName.Replace(".elronex", "");
            SetUniversalViewerProperties(viewer);

            ReportDataSource rps_RpCal = new ReportDataSource("ElronexLogic_RpCalibration", calibrationInfo);
            ReportDataSource rps_RpHeader = new ReportDataSource("ElronexLogic_RpHeader", headerInfo);

            viewer.LocalReport.SetParameters(
                GenerateCalibrationReportParams(
                GetCorrectedFont(myFont)));

            viewer.LocalReport.DataSources.Clear();
            viewer.LocalReport.DataSources.Add(rps_RpCal);
            viewer.LocalReport.DataSources.Add(rps_RpHeader);

            CustomReportMessages messages = new CustomReportMessages();
            viewer.Messages = messages;
            viewer.RefreshReport();
        }
        /// <summary>
        /// Attaches the Query functions from the Queries.ReportQueries.cs file
        /// to the active report template. Also applies the current font to the
        /// parameter list.
        /// </summary>
        /// 
        [System.CLSCompliant(false)]
        public static void LoadPeriodicReport(string displayName, ReportViewer viewer, List<RpChartMatrixData> periodicData, Font myFont)
        {
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();

            Stream fileToLoad = assembly.GetManifestResourceStream("Elronex.Link.Elronex.Link.Reports.Reports.PeriodicReportMatrix.rdlc");
            viewer.LocalReport.LoadReportDefinition(fileToLoad);

            // The field is assigned before the null check, so a null argument also replaces the
            // matrix that session subreports read from.
            cMatrix = periodicData;
            if (cMatrix == null)
            {
                throw new NullReferenceException("periodic query is invalid");
            }
            // Unlike the general and calibration loads, this one does not set viewer.Font. The
            // chosen font reaches the report only through the font parameters.
            viewer.ProcessingMode = ProcessingMode.Local;

            viewer.LocalReport.DisplayName = displayName.Replace(".elronex", "");
            SetUniversalViewerProperties(viewer);
            ReportDataSource rps_RpSessionData = new ReportDataSource("ElronexLogic_RpChartMatrixData", cMatrix);
            viewer.LocalReport.SetParameters(
                GenerateMatrixParams(
                GetCorrectedFont(myFont)));
            viewer.LocalReport.DataSources.Clear();
            viewer.LocalReport.DataSources.Add(rps_RpSessionData);
            CustomReportMessages messages = new CustomReportMessages();
            viewer.Messages = messages;
            viewer.RefreshReport();
        }
        /// <summary>
        /// Attaches the Query functions from the Queries.ReportQueries.cs file
        /// to the active report template. Also applies the current font to the
        /// parameter list.
        /// </summary>
        [System.CLSCompliant(false)]
        public static void LoadSessionReport(string displayName, ReportViewer viewer, List<RpSessionData> sessionInfo, List<RpChartMatrixData> periodicData, Font myFont)
        {
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // The main definition is loaded before its subreports. Each name given to
            // LoadSubreportDefinition must equal the subreport name the main report refers to.
            Stream filterReportToLoad = assembly.GetManifestResourceStream("Elronex.Link.Elronex.Link.Reports.Reports.FilterReport.rdlc");
            viewer.LocalReport.LoadReportDefinition(filterReportToLoad);

            Stream eventsSubreportToLoad = assembly.GetManifestResourceStream("Elronex.Link.Elronex.Link.Reports.Reports.EventSubreport.rdlc");
            viewer.LocalReport.LoadSubreportDefinition("EventSubreport", eventsSubreportToLoad);

            Stream chartSubreportToLoad = assembly.GetManifestResourceStream("Elronex.Link.Elronex.Link.Reports.Reports.ChartSubreport.rdlc");
            viewer.LocalReport.LoadSubreportDefinition("ChartSubreport", chartSubreportToLoad);

            Stream temperatureSubreportToLoad = assembly.GetManifestResourceStream("Elronex.Link.Elronex.Link.Reports.Reports.TemperatureSubreport.rdlc");

            viewer.LocalReport.LoadSubreportDefinition("TemperatureSubreport", temperatureSubreportToLoad);

            viewer.ProcessingMode = ProcessingMode.Local;

            viewer.LocalReport.DisplayName = displayName.Replace(".elronex", "");
            SetUniversalViewerProperties(viewer);

            sData = sessionInfo;
            cMatrix = periodicData;
            // Tags must be set before RefreshReport, because the periodic, chart and temperature
            // subreports filter cMatrix by Tag. Tag is written onto the caller's own objects, so
            // the list passed in comes back tagged.
            AddTagsToPeriodicData(sData, cMatrix);
            ReportDataSource rps_RpSessionData = new ReportDataSource("ElronexLogic_RpSessionData", sData);


            viewer.LocalReport.SetParameters(
                GenerateCombinedReportParams(
                GetCorrectedFont(myFont)));


            // The handler runs for each subreport instance during RefreshReport and any later
            // render. It reads sData and cMatrix as they stand at that moment, not as they were
            // when this method ran.
            viewer.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(SessionReport_SubreportProcessing);

            viewer.LocalReport.DataSources.Clear();
            viewer.LocalReport.DataSources.Add(rps_RpSessionData);

            CustomReportMessages messages = new CustomReportMessages();
            viewer.Messages = messages;
            viewer.RefreshReport();
        }

        /// <summary>
        /// sessionData must be ordered by ascending OnStamp. Each periodic reading takes the tag of
        /// the session it falls in, or -1 if it comes before the first session.
        /// </summary>
        private static void AddTagsToPeriodicData(IList<RpSessionData> sessionData, IList<RpChartMatrixData> periodicData)
        {
            foreach (RpChartMatrixData periodic in periodicData)
            {
                var tag = GetTag(sessionData, periodic.TimeStamp);
                periodic.Tag = tag;
            }
        }

        /// <summary>
        /// Returns the tag of the last session whose OnStamp lies strictly before timeStamp, or -1
        /// when there is none: an empty list, or a reading at or before the first session's start.
        /// For example, with sessions starting at 08:00 (tag 1) and 12:00 (tag 2), a 10:00 reading
        /// gets tag 1, a reading at exactly 12:00 still gets tag 1, a 13:00 reading gets tag 2 and
        /// a 07:00 reading gets -1.
        /// </summary>
        private static int GetTag(IEnumerable<RpSessionData> sessionData, DateTime timeStamp)
        {
            var tag = -1;
            foreach(var session in sessionData)
            {
                // The break assumes sessions are in ascending OnStamp order. If a later-starting
                // session comes earlier in the list, the search stops there and the reading keeps
                // an older tag.
                if (timeStamp <= session.OnStamp) break;
                else tag = session.Tag;
            }
            return tag;
        }

        /// <summary>
        /// Attaches the Query functions from the Queries.ReportQueries.cs file
        /// to the active report template. Also applies the current font to the
        /// parameter list.
        /// </summary>

        [System.CLSCompliant(false)]
        public static void LoadAltairSessionReport(string displayName, ReportViewer viewer,
            List<RpSessionEvent> evtInfo, RpAltairSessionData altairSessionData, Font myFont)
        {
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            Stream filterReportToLoad = assembly.GetManifestResourceStream("Elronex.Link.Elronex.Link.Reports.Reports.AltairReport.rdlc");
            viewer.LocalReport.LoadReportDefinition(filterReportToLoad);

            Stream eventsSubreportToLoad = assembly.GetManifestResourceStream("Elronex.Link.Elronex.Link.Reports.Reports.EventSubreport.rdlc");
            viewer.LocalReport.LoadSubreportDefinition("EventSubreport", eventsSubreportToLoad);

            Stream chartSubreportToLoad = assembly.GetManifestResourceStream("Elronex.Link.Elronex.Link.Reports.Reports.ChartSubreport.rdlc");
            viewer.LocalReport.LoadSubreportDefinition("ChartSubreport", chartSubreportToLoad);

            Stream temperatureSubreportToLoad = assembly.GetManifestResourceStream("Elronex.Link.Elronex.Link.Reports.Reports.TemperatureSubreport.rdlc");
            viewer.LocalReport.LoadSubreportDefinition("TemperatureSubreport", temperatureSubreportToLoad);

            viewer.ProcessingMode = ProcessingMode.Local;

            viewer.LocalReport.DisplayName = displayName.Replace(".elronex", "");
            SetUniversalViewerProperties(viewer);
            // The single session header is wrapped in a one-item list because a data source takes
            // a collection. The report therefore sees exactly one row.
            ReportDataSource rps_AltairReportHeader = new ReportDataSource("ElronexLogic_ReportObjects_RpAltairSessionData", new List<RpAltairSessionData> { altairSessionData });
            ReportDataSource rps_ReportEvents = new ReportDataSource("ElronexLogic_ReportObjects_RpSessionEvent", evtInfo);

            var parameters = GenerateAltairSessionReportParams(GetCorrectedFont(myFont));
            viewer.LocalReport.SetParameters(parameters);

            viewer.LocalReport.DataSources.Clear();
            viewer.LocalReport.DataSources.Add(rps_AltairReportHeader);
            viewer.LocalReport.DataSources.Add(rps_ReportEvents);

            CustomReportMessages messages = new CustomReportMessages();
            viewer.Messages = messages;
            viewer.RefreshReport();
        }

        /// <summary>
        /// Allows the combined report to weave in subreports into its design.
        /// The subreport functions will just call the query fucntions for their respective subreports.
        /// Subreport columns should be chosen and formatted to allign with the combined report.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void SessionReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            // A subreport without a sessionTag parameter gets tag 0. Only the first value is used.
            // int.Parse uses the current culture and throws if the value is not a whole number.
            var tagInfo = e.Parameters["sessionTag"];
            var tag = 0;
            if (tagInfo != null) tag = int.Parse(tagInfo.Values[0]);

            // Branches are chosen by substring of the subreport path, and the first match wins. A
            // path containing two of these words gets only the earlier branch's data. A path
            // containing none gets no data source at all.
            if (e.ReportPath.Contains("Gas"))
            {
                var rp_Gases = GetGasReadingsFromTag(tag);
                var rps_GasReadings = new ReportDataSource("ElronexLogic_RpSessionGasReading", rp_Gases);
                e.DataSources.Add(rps_GasReadings);
            }
            else if (e.ReportPath.Contains("Event"))
            {
                var rp_Events = GetEventsFromTag(tag);
                var rps_Events = new ReportDataSource("ElronexLogic_RpSessionEvent", rp_Events);

                e.DataSources.Add(rps_Events);
            }
            else if (e.ReportPath.Contains("Periodic"))
            {
                var rp_periodics = GetPeriodicMatrixFromTag(tag);
                var rps_periodics = new ReportDataSource("ElronexLogic_RpChartMatrixData", rp_periodics);
                e.DataSources.Add(rps_periodics);
            }
            else if (e.ReportPath.Contains("Chart"))
            {
                var rp_peakData = GetPeakDataFromTag(tag);
                // Unlike the other names, this one has no ElronexLogic_ prefix. It must equal the
                // dataset name declared inside the chart and temperature subreport definitions.
                var rps_peakData = new ReportDataSource("RpChartMatrixData", rp_peakData);
                e.DataSources.Add(rps_peakData);
            }
            else if (e.ReportPath.Contains("Temperature"))
            {
                var rp_tempData = GetTemperatureDataFromTag(tag);
                var rps_tempData = new ReportDataSource("RpChartMatrixData", rp_tempData);
                e.DataSources.Add(rps_tempData);
            }
        }

        /// <summary>
        /// Returns the font unchanged. Every load passes its font through here before the font
        /// parameters are built.
        /// </summary>
        private static Font GetCorrectedFont(Font candidate)
        {
            return candidate;
        }

        private static void SetUniversalViewerProperties(ReportViewer viewer)
        {
            // Parameter prompts are hidden because every parameter is set from code.
            viewer.ShowContextMenu = false;
            viewer.ShowFindControls = false;
            viewer.ShowParameterPrompts = false;
        }

        /// <summary>
        /// This is a report adjustment to allow a user to change report contents after generation.
        /// The user can choose when and if to show their data points on charts.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        private static List<RpChartMatrixData> GetPeriodicMatrixFromTag(int tag)
        {
            // FindAll returns a new list, empty when no reading has the tag. Readings tagged -1
            // (before the first session) appear only if a subreport asks for tag -1.
            List<RpChartMatrixData> listMatrix = cMatrix.FindAll(delegate(RpChartMatrixData r)
            {
                return r.Tag == tag;
            });
            return listMatrix;
        }

        private static List<RpChartMatrixData> GetPeakDataFromTag(int tag)
        {
            List<RpChartMatrixData> listMatrix = cMatrix.FindAll(delegate(RpChartMatrixData r)
            {
                // Only peak readings of the requested session go to the chart subreport.
                return r.Tag == tag && r.ReadingType == MeasurementType.Peak;
            });
            return listMatrix;
        }

        private static List<RpChartMatrixData> GetTemperatureDataFromTag(int tag)
        {
            List<RpChartMatrixData> listMatrix = cMatrix.FindAll(delegate(RpChartMatrixData r)
            {
                // Only temperature readings of the requested session go to the temperature
                // subreport.
                return r.Tag == tag && r.ReadingType == MeasurementType.Temperature;
            });
            return listMatrix;
        }

        private static List<RpSessionEvent> GetEventsFromTag(int tag)
        {
            // Find returns only the first session carrying this tag, so sessions that share a tag
            // all show the first one's events. The tag must belong to a session in sData.
            return sData.Find(new SearchTag<RpSessionData>(tag).Match).rpEvents;
        }

        private static List<RpSessionGasReading> GetGasReadingsFromTag(int tag)
        {
            // As with events, only the first session carrying the tag supplies the gas readings.
            return sData.Find(new SearchTag<RpSessionData>(tag).Match).rpGasReadings;
        }
    }
}
