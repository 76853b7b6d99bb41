/*
 * Maps G1ResourceAssignment entities to the G1ResourceAssignment table and optionally ties each
 * assignment to one G1Department, whose G1ResourceAssignment collection lists it. Identifier is
 * required, SeatNumber may be null, and both are capped at 140 characters.
 */
using System;
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class G1ResourceAssignmentMap : EntityTypeConfiguration<G1ResourceAssignment>
    {
        public G1ResourceAssignmentMap()
        {

            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.SeatNumber)
                .IsOptional()
                .HasMaxLength(140);

            Property(t => t.Identifier)
                .IsRequired()
                .HasMaxLength(140);

            // Optional, so an assignment can be saved without a department; a non-null value must
            // match the ID of a G1Department row.
            Property(t => t.DepartmentID)
                .IsOptional();

            // Table & Column Mappings
            ToTable("G1ResourceAssignment");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.DepartmentID).HasColumnName("DepartmentID");
            Property(t => t.Type).HasColumnName("Type");
            Property(t => t.SeatNumber).HasColumnName("SeatNumber");
            Property(t => t.Identifier).HasColumnName("Identifier");

            // Relationships
            HasOptional(t => t.G1Department)
                .WithMany(t => t.G1ResourceAssignment)
                .HasForeignKey(d => d.DepartmentID);

        }
    }
}
