namespace Elronex.AlphaService.Database
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// A state flag a user can have; its ID is made from the UserStateOptions value. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public partial class UserState : IDbEntityWithID
    {
        public UserState()
        {
            this.ID = Guid.NewGuid();
            this.Users = new List<User>();
        }

        public Guid ID { get; set; }
        public string ResourceKey { get; set; }
        public virtual ICollection<User> Users { get; set; }

    }
}
