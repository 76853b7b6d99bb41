namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Puts an Alpha Scout into a team from the given time on. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class TeamLink : IDbEntityWithID
    {
        public TeamLink()
        {
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public Guid AlphaScoutID { get; set; }
        public DateTime TimeStamp { get; set; }
        public Guid TeamID { get; set; }
        public virtual AlphaScout AlphaScout { get; set; }
        public virtual Team Team { get; set; }
    }
}
