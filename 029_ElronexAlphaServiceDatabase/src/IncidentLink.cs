namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Links a detail incident to the master incident it was merged into. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class IncidentLink : IDbEntityWithID
    {
        public IncidentLink()
        {
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public Guid MasterIncidentID { get; set; }
        public Guid DetailIncidentID { get; set; }
    }
}
