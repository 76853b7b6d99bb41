/*
 * Maps G1PrimaryTask entities to the G1PrimaryTask table with ID as key, a required Identifier of
 * at most 140 characters and a Type column with no extra rules; personnel that refer to a task are
 * linked from G1PersonnelMap.
 */
using System;
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class G1PrimaryTaskMap : EntityTypeConfiguration<G1PrimaryTask>
    {
        public G1PrimaryTaskMap()
        {

            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Identifier)
                .IsRequired()
                .HasMaxLength(140);


            // Table & Column Mappings
            ToTable("G1PrimaryTask");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.Type).HasColumnName("Type");
            Property(t => t.Identifier).HasColumnName("Identifier");
        }
    }
}
