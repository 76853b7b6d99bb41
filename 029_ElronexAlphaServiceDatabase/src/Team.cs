/*
 * Entity class for an incident team. TeamMap makes Incident required through IncidentID, and the
 * collections hold the team's scout links, logs and sector assignments.
 */
namespace Elronex.AlphaService.Database
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// A team of an incident. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class Team : IDbEntityWithID
    {
        public Team()
        {
            this.ID = Guid.NewGuid();
            // Collections start empty, so children can be added to a new team without null checks.
            this.TeamLinks = new List<TeamLink>();
            this.TeamLogs = new List<TeamLog>();
            this.TeamSectors = new List<TeamSector>();
        }

        public Guid ID { get; set; }
        public Guid IncidentID { get; set; }
        public DateTime TimeStamp { get; set; }
        public Guid TeamSystemID { get; set; }
        public virtual Incident Incident { get; set; }
        public virtual ICollection<TeamLink> TeamLinks { get; set; }
        public virtual ICollection<TeamLog> TeamLogs { get; set; }
        public virtual ICollection<TeamSector> TeamSectors { get; set; }
    }
}
