/*
 * Configures how Entity Framework maps BottleSize entities onto the BottleSize table: ID is the
 * key, Name is required and at most 50 characters, and each size must point to one BottleStandard,
 * whose BottleSizes collection lists it.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class BottleSizeMap : EntityTypeConfiguration<BottleSize>
    {
        public BottleSizeMap()
        {
            // Primary Key
            HasKey(t => t.ID);
            
            // Properties
            Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(50);

            // Relationships
            HasRequired(t => t.BottleStandard)
                .WithMany(t => t.BottleSizes)
                .HasForeignKey(d => d.BottleStandardId);
            
            // Table & Column Mappings
            ToTable("BottleSize");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.BottleStandardId).HasColumnName("BottleStandardID");
            Property(t => t.Name).HasColumnName("Name");
            // Neither volume column gets a required or length rule, so whether it may be null
            // follows the property type.
            Property(t => t.VolumeCubicFeet).HasColumnName("VolumeCubicFeet");
            Property(t => t.VolumeLiter).HasColumnName("VolumeLiter");
        }
    }
}
