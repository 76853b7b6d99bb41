/*
 * Maps G1Department entities to the G1Department table: ID is the key, Identifier is required and
 * capped at 140 characters, and StationID shares that cap but may be null.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class G1DepartmentMap : EntityTypeConfiguration<G1Department>
    {
        public G1DepartmentMap()
        {

            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Identifier)
                .IsRequired()
                .HasMaxLength(140);

            // The personnel and resource assignment collections are wired from the G1PersonnelMap
            // and G1ResourceAssignmentMap side.
            Property(t => t.StationID)
                .HasMaxLength(140);

            // Table & Column Mappings
            ToTable("G1Department");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.Identifier).HasColumnName("Identifier");
            Property(t => t.StationID).HasColumnName("StationID");
        }
    }
}
