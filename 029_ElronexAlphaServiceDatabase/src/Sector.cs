/*
 * Entity class for an incident sector with its links to Alpha Scouts, its logged names and states,
 * and its team assignments.
 */
namespace Elronex.AlphaService.Database
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// A sector of an incident. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class Sector : IDbEntityWithID
    {
        public Sector()
        {
            this.ID = Guid.NewGuid();
            // Child collections start empty, so new children can be added without null checks
            // before the sector is saved or loaded.
            this.SectorLinks = new List<SectorLink>();
            this.SectorLogs = new List<SectorLog>();
            this.TeamSectors = new List<TeamSector>();
        }

        public Guid ID { get; set; }
        public Guid InicidentID { get; set; }
        public DateTime TimeStamp { get; set; }
        public Guid SectorSystemID { get; set; }
        public virtual Incident Incident { get; set; }
        public virtual ICollection<SectorLink> SectorLinks { get; set; }
        public virtual ICollection<SectorLog> SectorLogs { get; set; }
        public virtual ICollection<TeamSector> TeamSectors { get; set; }
    }
}
