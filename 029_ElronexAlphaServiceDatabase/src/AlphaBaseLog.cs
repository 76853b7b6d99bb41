namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Represents the AlphaBaseLog database Table
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}, Type = {Type}, Value = {Value}")]
    public class AlphaBaseLog : IDbEntityWithID
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AlphaBaseLog()
        {
            ID = Guid.NewGuid();
            // Battery starts at 0xFF (255) rather than 0, so a log with no battery reading keeps
            // this default instead of reporting an empty battery.
            Battery = 0xFF;
            UserName = string.Empty;
            // Severity, alarm state and confirmed state start at zero, and the log starts neither
            // confirmed nor ended.
            Severity = 0;
            Confirmed = false;
            Ended = false;
            AlarmState = 0;
            ConfirmedState = 0;
        }

        /// <summary>
        /// ID property
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// AlphaBaseID property
        /// </summary>
        public Guid AlphaBaseID { get; set; }

        /// <summary>
        /// TimeStamp property
        /// </summary>
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Type property
        /// </summary>
        public EventTypes Type { get; set; }

        /// <summary>
        /// Confirmed property
        /// </summary>
        public bool Confirmed { get; set; }

        /// <summary>
        /// Ended property
        /// </summary>
        public bool Ended { get; set; }

        /// <summary>
        /// Severity property
        /// </summary>
        public int Severity { get; set; }

        /// <summary>
        /// Battery property
        /// </summary>
        public int Battery { get; set; }

        /// <summary>
        /// UserName property
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Alarm State property
        /// </summary>
        public long AlarmState { get; set; }

        /// <summary>
        /// Confirmed State property
        /// </summary>
        public long ConfirmedState { get; set; }

        /// <summary>
        /// AlphaBase models
        /// </summary>
        public virtual AlphaBase AlphaBase { get; set; }

        /// <summary>
        /// Event database model.
        /// </summary>
        public virtual Event Event { get; set; }
    }
}
