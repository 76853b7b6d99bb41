namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Puts a team into a sector from the given time on. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class TeamSector : IDbEntityWithID
    {
        public TeamSector()
        {
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public Guid TeamID { get; set; }
        public Guid SectorID { get; set; }
        public DateTime TimeStamp { get; set; }
        public virtual Team Team { get; set; }
        public virtual Sector Sector { get; set; }
    }
}
