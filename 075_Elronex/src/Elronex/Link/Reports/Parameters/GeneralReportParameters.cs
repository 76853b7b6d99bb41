/*
 * Builds the fixed set of Microsoft Reporting parameters that a report needs. Most of them are
 * localized captions looked up by resource key. The rest are the report font's name and point size
 * and the two-letter language code of the resource culture. The constructor rebuilds a static
 * list, and Parameters returns that list. Because the list is static, every instance shares
 * whatever the latest construction produced.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Microsoft.Reporting.WinForms;
using Elronex.Stellar;
using Elronex.Internationalization;

namespace Elronex.Link.Reports.Parameters
{
    public class GeneralReportParameters
    {

        /// <summary>
        /// Shared by all instances. Each constructor call replaces it, so Parameters on an older
        /// instance returns the list built by the newest one.
        /// </summary>
        static List<ReportParameter> generalParams = new List<ReportParameter>();

        /// <summary>
        /// reportFont must not be null, because its Name and SizeInPoints are read.
        /// </summary>
        public GeneralReportParameters(Font reportFont)
        {
            // Compose the report parameter array
            ReportParameter p_name = new ReportParameter("rp_Name", ResourceStrings.GetString("resName"));
            ReportParameter p_serial = new ReportParameter("rp_Serial", ResourceStrings.GetString("resSerial"));
            ReportParameter p_model = new ReportParameter("rp_Model", ResourceStrings.GetString("resModel"));
            ReportParameter p_device = new ReportParameter("rp_Device", ResourceStrings.GetString("resDevice"));
            ReportParameter p_firmware = new ReportParameter("rp_Firmware", ResourceStrings.GetString("resFirmware"));

            ReportParameter p_site = new ReportParameter("rp_Site", ResourceStrings.GetString("resSite"));
            ReportParameter p_label = new ReportParameter("rp_Label", ResourceStrings.GetString("resLabel"));
            ReportParameter p_unit = new ReportParameter("rp_Unit", ResourceStrings.GetString("resUnit"));
            ReportParameter p_scale = new ReportParameter("rp_Scale", ResourceStrings.GetString("resScale"));
            ReportParameter p_lastzero = new ReportParameter("rp_LastZero", ResourceStrings.GetString("resLastZero"));
            ReportParameter p_lastcal = new ReportParameter("rp_LastCal", ResourceStrings.GetString("resLastCalibration"));

            ReportParameter p_gas = new ReportParameter("rp_Gas", ResourceStrings.GetString("resGas"));
            ReportParameter p_val = new ReportParameter("rp_Value", ResourceStrings.GetString("resValue"));
            ReportParameter p_type = new ReportParameter("rp_Type", ResourceStrings.GetString("resType"));
            ReportParameter p_status = new ReportParameter("rp_Status", ResourceStrings.GetString("resStatus"));

            ReportParameter p_logotitle = new ReportParameter("rp_LogoTitle", ResourceStrings.GetString("resLogoTitle"));
            ReportParameter p_sensortitle = new ReportParameter("rp_SensorTitle", ResourceStrings.GetString("resSensorTitle"));
            ReportParameter p_alarmtitle = new ReportParameter("rp_AlarmTitle", ResourceStrings.GetString("resAlarmTitle"));
            ReportParameter p_font = new ReportParameter("rp_Font", reportFont.Name);
            // Formatted with the invariant culture so the decimal separator is always a period,
            // for example 8.25 becomes "8.25" even where the current culture would write "8,25".
            ReportParameter p_fontsize = new ReportParameter("rp_FontSizeInPoints", reportFont.SizeInPoints.ToString(NumberFormatInfo.InvariantInfo));

            ReportParameter p_company = new ReportParameter("rp_Company", ResourceStrings.GetString("resCompany"));
            ReportParameter p_department = new ReportParameter("rp_Department", ResourceStrings.GetString("resDepartment"));

            // Keeps the first two characters of the culture name, for example "fr-CA" gives "fr".
            // A culture name shorter than two characters makes Substring throw
            // ArgumentOutOfRangeException.
            ReportParameter p_language = new ReportParameter("rp_Language",    // expect 2-lettered string
                ResourceStrings.GetCurrentResourceCulture().Name.Substring(0, 2));
            generalParams = new List<ReportParameter>
            { p_name, p_serial, p_model, p_device, p_firmware,
              p_site, p_label, p_unit, p_scale, p_lastzero, p_lastcal,
              p_gas, p_val, p_type, p_status, p_logotitle, p_sensortitle, p_alarmtitle, 
              p_font, p_fontsize, p_company, p_department, p_language};
        }

        /// <summary>
        /// Returns the shared list itself rather than a copy, so a caller that adds to it changes
        /// what every instance returns.
        /// </summary>
        public List<ReportParameter> Parameters { get { return generalParams; } }
    }
}
