namespace Elronex.AlphaService.Database
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// A person; users refer to it for their names. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class Person : IDbEntityWithID
    {
        public Person()
        {
            this.ID = Guid.NewGuid();
            this.Users = new List<User>();
        }

        public Guid ID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public virtual ICollection<User> Users { get; set; }
    }
}
