namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// One setting of a user (Key is the setting's number). Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class UserSetting : IDbEntityWithID
    {
        public UserSetting()
        {
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public Guid UserID { get; set; }
        public int Key { get; set; }
        public string Value { get; set; }
        public virtual User User { get; set; }
    }
}
