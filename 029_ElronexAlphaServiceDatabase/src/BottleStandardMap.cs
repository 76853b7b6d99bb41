/*
 * Maps BottleStandard entities to the BottleStandard table with ID as key and a required Name of
 * up to 50 characters; the link to its sizes is set up from the BottleSize side.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class BottleStandardMap : EntityTypeConfiguration<BottleStandard>
    {
        public BottleStandardMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(50);

            // Table & Column Mappings
            ToTable("BottleStandard");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.Name).HasColumnName("Name");
        }
    }
}
