namespace Elronex.AlphaService.Database
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// A G1 resource assignment (seat) of a department. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class G1ResourceAssignment : IDbEntityWithID
    {
        public G1ResourceAssignment()
        {
            this.ID = Guid.NewGuid();
            this.G1Personnel = new List<G1Personnel>();
        }

        public Guid ID { get; set; }
        public Guid? DepartmentID { get; set; }
        public int? Type { get; set; }
        public string SeatNumber { get; set; }
        public string Identifier { get; set; }
        public virtual G1Department G1Department { get; set; }
        public virtual ICollection<G1Personnel> G1Personnel { get; set; }
    }
}
