namespace Elronex.AlphaService.Database
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// Represents the AlphaBase database Table
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}, SerialNumber = {SerialNumber}")]
    public class AlphaBase : IDbEntityWithID
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AlphaBase()
        {
            // Defaults keep string columns non-null and start with empty collections, so code can
            // add logs and scouts to a fresh base without null checks.
            ID = Guid.NewGuid();
            SerialNumber = string.Empty;
            FirmwareMajor = 0;
            FirmwareMinor = 0;
            // A newly created base counts as virtual until this flag is set otherwise.
            IsVirtual = true;
            USBSerialNumber = string.Empty;
            Name = string.Empty;
            AlphaBaseLogs = new List<AlphaBaseLog>();
            AlphaScouts = new List<AlphaScout>();
        }

        /// <summary>
        /// ID property
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// IncidentID property
        /// </summary>
        public Guid IncidentID { get; set; }

        /// <summary>
        /// AlphaBaseSystemID property
        /// </summary>
        public Guid AlphaBaseSystemID { get; set; }

        /// <summary>
        /// SerialNumber property
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// USBSerialNumber property
        /// </summary>
        public string USBSerialNumber { get; set; }

        /// <summary>
        /// Name property
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// FirmwareMajor property
        /// </summary>
        public int FirmwareMajor { get; set; }

        /// <summary>
        /// FirmwareMinor property
        /// </summary>
        public int FirmwareMinor { get; set; }

        /// <summary>
        /// IsVirtual property
        /// </summary>
        public bool IsVirtual { get; set; }

        /// <summary>
        /// Incident navigation property
        /// </summary>
        public virtual Incident Incident { get; set; }

        /// <summary>
        /// AlphaBaseLog navigation property
        /// </summary>
        public virtual ICollection<AlphaBaseLog> AlphaBaseLogs { get; set; }

        /// <summary>
        /// AlphaScout navigation property
        /// </summary>
        public virtual ICollection<AlphaScout> AlphaScouts { get; set; }
    }
}
