namespace Elronex.AlphaService.Database
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// A right that roles grant. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class Right : IDbEntityWithID
    {
        public Right()
        {
            this.ID = Guid.NewGuid();
            this.Roles = new List<Role>();
        }

        public Guid ID { get; set; }
        public string Name { get; set; }
        public virtual ICollection<Role> Roles { get; set; }
    }
}
