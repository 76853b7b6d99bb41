/*
 * Report data for one user account: names, login name, raw image bytes, administrator and
 * deactivated flags, and role names.
 */
using System.Collections.Generic;

namespace Elronex.AlphaControl.Reports.Models
{
    public class UserReportModel
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string UserName { get; set; }

        public byte[] RawImage { get; set; }

        public bool IsAdministrator { get; set; }

        public bool IsDeactivated { get; set; }

        /// <summary>
        /// Starts as an empty list but can be replaced through the setter.
        /// </summary>
        public List<string> Roles { get; set; }

        public UserReportModel()
        {
            Roles = new List<string>();
        }
    }
}
