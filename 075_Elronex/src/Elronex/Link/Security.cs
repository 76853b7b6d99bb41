#region Imports

using System;

#endregion

namespace Elronex.Link
{
    /// <summary>
    /// DesktopApp security class. 
    /// </summary>
    public class Security
    {
        #region Nested

        /// <summary>
        /// Defines security levels based on access to device settings and protoypical
        /// experience.
        /// </summary>
        public enum SecurityLevel
        {
            /// <summary>
            /// Standard user. No access to device setup. 
            /// </summary>
            User,

            /// <summary>
            /// Administrator. Access to general device settings.
            /// </summary>
            Administrator,

            /// <summary>
            /// Expert. Access to advanced device setup. Experience with 
            /// these devices required.
            /// </summary>
            Expert,

            /// <summary>
            /// Service technician. Expert access with the added privileges to use IrDA.
            /// </summary>
            Service,

            /// <summary>
            /// Access to all device settings, including disabled. For testing purposes only.
            /// </summary>
            Factory,

            /// <summary>
            /// Access to all device settings, including disabled. For testing purposes only.
            /// Similar to factory but also allows for changing of device serial number.
            /// </summary>
            Developer
        }

        #endregion

        #region Fields
        /// <summary>
        /// Static, so one level applies to the whole process. It starts as User because the
        /// singleton's constructor sets it.
        /// </summary>
        private static SecurityLevel securityLevel;
        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor which sets the underlying SecurityLevel to default i.e., User.
        /// </summary>
        private Security()
        {
            securityLevel = SecurityLevel.User;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Application-wide singleton attribute.
        /// </summary>
        public static Security Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Returns SecurityLevel.User.
        /// </summary>
        public SecurityLevel DefaultLevel
        {
            get { return SecurityLevel.User; }
        }

        /// <summary>
        /// Returns the underlying SecurityLevel.
        /// </summary>
        public SecurityLevel CurrentLevel
        {
            get { return securityLevel; }
        }
        #endregion

        #region Interface

        /// <summary>
        /// Verifies that the application is operating at a security level which is greater than
        /// or equal to that of the required level.
        /// </summary>
        /// <param name="requiredLevel">The required security level of the application to run a process.</param>
        /// <returns>True if the current security level is greater than or equal to the requiredLevel.</returns>
        public static bool ValidataSecurityLevel(SecurityLevel requiredLevel)
        {
            // Relies on the enum declaration order: User < Administrator < Expert < Service <
            // Factory < Developer. Reordering or inserting members changes who passes. For
            // example, Service passes an Expert check, while Administrator fails it.
            return (securityLevel >= requiredLevel);
        }

        /// <summary>
        /// Sets the underlying application security value based on a encoded password.
        /// </summary>
        /// <param name="password">The password.</param>
        public void SetSecurityLevel(string password)
        {
            // A null or empty password sets User. An unrecognised password also yields User, so a
            // failed attempt lowers the current level.
            securityLevel = string.IsNullOrEmpty(password) ? SecurityLevel.User : DecodeSecurityPassword(password);
        }

        /// <summary>
        /// Returns the security level based on password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>The SecurityLevel corresponding to the password.</returns>
        private static SecurityLevel DecodeSecurityPassword(IEquatable<string> password)
        {
            // Uses exact, case-sensitive string.Equals, and the first match wins.
            if (password.Equals("<FACTORY_PASSWORD>")) return SecurityLevel.Factory;
            if (password.Equals("<DEVELOPER_PASSWORD>")) return SecurityLevel.Developer;
            if (password.Equals("<ADMINISTRATOR_PASSWORD>")) return SecurityLevel.Administrator;
            if (password.Equals("<SERVICE_PASSWORD>")) return SecurityLevel.Service;
            if (password.Equals("<EXPERT_PASSWORD>")) return SecurityLevel.Expert;

            // Any password not matched above maps to the lowest level.
            return SecurityLevel.User;
        }
        #endregion

        /// <summary>
        /// Singleton attribute.
        /// </summary>
        private static readonly Security instance = new Security();
    }
}
