namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// The name, mission, order, location and state of a team from the given time on. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class TeamLog : IDbEntityWithID
    {
        public TeamLog()
        {
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public Guid TeamID { get; set; }
        public DateTime TimeStamp { get; set; }
        public string Name { get; set; }
        public string Mission { get; set; }
        public string TeamOrder { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public virtual Team Team { get; set; }
    }
}
