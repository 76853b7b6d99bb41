namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// An M1 personnel tag: firefighter and team name. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class M1PersonnelTag : IDbEntityWithID
    {
        public M1PersonnelTag()
        {
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public string FirefighterName { get; set; }
        public string TeamName { get; set; }
    }
}
