namespace Elronex.AlphaService.Database
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// A role: a set of rights given to users. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class Role : IDbEntityWithID
    {
        public Role()
        {
            this.ID = Guid.NewGuid();
            this.Rights = new List<Right>();
            this.Users = new List<User>();
        }

        public Guid ID { get; set; }
        public string Name { get; set; }
        public virtual ICollection<Right> Rights { get; set; }
        public virtual ICollection<User> Users { get; set; }
    }
}
