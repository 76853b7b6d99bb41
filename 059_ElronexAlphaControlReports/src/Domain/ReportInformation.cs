/*
 * Holds the customer organisation and user display name in one lazily created shared instance, so
 * values set through Instance are seen by every reader.
 */
namespace Elronex.AlphaControl.Reports.Domain
{
    public class ReportInformation : IReportInformation
    {
        private static ReportInformation _instance;

        /// <summary>
        /// The private constructor forces all access through Instance.
        /// </summary>
        private ReportInformation()
        {
        }

        public string CustomerOrganisation
        {
            get;
            set;
        }

        public string UserDisplayName
        {
            get;
            set;
        }

        public static ReportInformation Instance
        {
            get
            {
                return _instance ?? (_instance = new ReportInformation());
            }
        }
    }
}
