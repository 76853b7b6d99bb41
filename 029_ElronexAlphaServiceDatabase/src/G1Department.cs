namespace Elronex.AlphaService.Database
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// A G1 department; personnel and resource assignments belong to it. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class G1Department : IDbEntityWithID
    {
        public G1Department()
        {
            this.ID = Guid.NewGuid();
            this.G1Personnel = new List<G1Personnel>();
            this.G1ResourceAssignment = new List<G1ResourceAssignment>();
        }

        public Guid ID { get; set; }
        public string Identifier { get; set; }
        public string StationID { get; set; }
        public virtual ICollection<G1Personnel> G1Personnel { get; set; }
        public virtual ICollection<G1ResourceAssignment> G1ResourceAssignment { get; set; }
    }
}
