namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// The name and state of a sector from the given time on. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class SectorLog : IDbEntityWithID
    {
        public SectorLog()
        {
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public Guid SectorID { get; set; }
        public DateTime TimeStamp { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public virtual Sector Sector { get; set; }
    }
}
