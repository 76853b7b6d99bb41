namespace Elronex.AlphaService.Mobile
{
    using System;

    /// <summary>
    /// intermediate class to store registration information
    /// </summary>
    public class RegistrationInfo
    {
        /// <summary>
        /// Id
        /// </summary>
        public Guid Id
        {
            // Each property maps one column of the cloud registration record that
            // StoreCloudRegistration writes and GetCloudRegistrationInfo reads back.
            get;
            set;
        }

        /// <summary>
        /// Local Id
        /// </summary>
        public String LocalId
        {
            get;
            set;
        }

        /// <summary>
        /// Cloud Id
        /// </summary>
        public String CloudId
        {
            get;
            set;
        }

        /// <summary>
        /// Customer Id
        /// </summary>
        public String CustomerId
        {
            get;
            set;
        }

        /// <summary>
        /// Customer name
        /// </summary>
        public String CustomerName
        {
            get;
            set;
        }

        /// <summary>
        /// Node name
        /// </summary>
        public String NodeName
        {
            get;
            set;
        }

        /// <summary>
        /// IoT Thing name
        /// </summary>
        public String IotThingName
        {
            get;
            set;
        }

        /// <summary>
        /// IoT connection string
        /// </summary>
        public String IotConnectionString
        {
            // Filled from the IoT endpoint header returned when the node was registered.
            get;
            set;
        }

        /// <summary>
        /// REST Api connection string
        /// </summary>
        public String RestApiConnectionString
        {
            // Once registered, this value replaces the REST connection string from the settings.
            get;
            set;
        }
    }
}
