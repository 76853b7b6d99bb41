namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Puts an Alpha Scout into a sector from the given time on. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class SectorLink : IDbEntityWithID
    {
        public SectorLink()
        {
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public Guid AlphaScoutID { get; set; }
        public DateTime TimeStamp { get; set; }
        public Guid SectorID { get; set; }
        public virtual AlphaScout AlphaScout { get; set; }
        public virtual Sector Sector { get; set; }
    }
}
