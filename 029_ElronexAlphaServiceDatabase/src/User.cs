namespace Elronex.AlphaService.Database
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// A user account of alphaCONTROL. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public partial class User : IDbEntityWithID
    {
        /// <summary>
        /// A new user gets its key at once and starts with empty collections, not null ones, so
        /// roles, settings, states and filters can be added before the first save.
        /// </summary>
        public User()
        {
            this.ID = Guid.NewGuid();
            this.Roles = new List<Role>();
            this.UserSettings = new List<UserSetting>();
            this.UserStates = new List<UserState>();
            this.FilterSettings = new List<FilterSetting>();
        }

        public Guid ID { get; set; }
        public Guid PersonID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public byte[] UserImage { get; set; }
        public virtual Person Person { get; set; }
        public virtual ICollection<Role> Roles { get; set; }
        public virtual ICollection<UserSetting> UserSettings { get; set; }
        public virtual ICollection<UserState> UserStates { get; set; }
        public virtual ICollection<FilterSetting> FilterSettings { get; set; }

    }
}
