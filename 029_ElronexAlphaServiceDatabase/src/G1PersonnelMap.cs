/*
 * Maps G1Personnel entities to the G1Personnel table and ties each person to at most one
 * department, one primary task and one resource assignment. Identifier is required and each name
 * field is capped at 140 characters. The three foreign keys are optional, so a person can be
 * stored with none of those links, and each link that is set appears on the other side in that
 * entity's G1Personnel collection.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class G1PersonnelMap : EntityTypeConfiguration<G1Personnel>
    {
        public G1PersonnelMap()
        {

            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Identifier)
                .IsRequired()
                .HasMaxLength(140);

            Property(t => t.FirstName)
                .HasMaxLength(140);

            Property(t => t.LastName)
                .HasMaxLength(140);

            Property(t => t.MiddleName)
                .HasMaxLength(140);

            Property(t => t.UserName)
                .HasMaxLength(140);

            Property(t => t.RankName)
                .HasMaxLength(140);

            // Marking DepartmentID, AssignmentID and TaskID optional maps them to nullable
            // columns, which the HasOptional relationships below rely on.
            Property(t => t.DepartmentID)
                .IsOptional();

            Property(t => t.AssignmentID)
                .IsOptional();

            Property(t => t.TaskID)
                .IsOptional();

            // Table & Column Mappings
            ToTable("G1Personnel");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.DepartmentID).HasColumnName("DepartmentID");
            Property(t => t.AssignmentID).HasColumnName("AssignmentID");
            Property(t => t.TaskID).HasColumnName("TaskID");
            Property(t => t.RankType).HasColumnName("RankType");
            Property(t => t.Identifier).HasColumnName("Identifier");
            Property(t => t.FirstName).HasColumnName("FirstName");
            Property(t => t.LastName).HasColumnName("LastName");
            Property(t => t.MiddleName).HasColumnName("MiddleName");
            Property(t => t.UserName).HasColumnName("UserName");
            Property(t => t.RankName).HasColumnName("RankName");

            // Relationships
            HasOptional(t => t.G1Department)
                .WithMany(t => t.G1Personnel)
                .HasForeignKey(d => d.DepartmentID);

            HasOptional(t => t.G1PrimaryTask)
                .WithMany(t => t.G1Personnel)
                .HasForeignKey(d => d.TaskID);

            HasOptional(t => t.G1ResourceAssignment)
                .WithMany(t => t.G1Personnel)
                .HasForeignKey(d => d.AssignmentID);

        }
    }
}
