namespace Elronex.AlphaService.Database
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// A G1 primary task that personnel can be given. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class G1PrimaryTask : IDbEntityWithID
    {
        public G1PrimaryTask()
        {
            this.ID = Guid.NewGuid();
            this.G1Personnel = new List<G1Personnel>();
        }

        public Guid ID { get; set; }
        public int? Type { get; set; }
        public string Identifier { get; set; }
        public virtual ICollection<G1Personnel> G1Personnel { get; set; }
    }
}
