/*
 * Entity class for a G1 person. The three nullable IDs hold the optional links, and the virtual
 * navigation properties let Entity Framework load the linked objects.
 */
namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// A G1 person with optional department, resource assignment and primary task. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class G1Personnel : IDbEntityWithID
    {
        public G1Personnel()
        {
            // The key is made on construction, so a new object has its ID before it is saved, and
            // a loaded row replaces it.
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public Guid? DepartmentID { get; set; }
        public Guid? AssignmentID { get; set; }
        public Guid? TaskID { get; set; }
        public int? RankType { get; set; }
        public string Identifier { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string UserName { get; set; }
        public string RankName { get; set; }
        public virtual G1Department G1Department { get; set; }
        public virtual G1PrimaryTask G1PrimaryTask { get; set; }
        public virtual G1ResourceAssignment G1ResourceAssignment { get; set; }
    }
}
