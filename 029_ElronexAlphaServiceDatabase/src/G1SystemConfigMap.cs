/*
 * Maps G1SystemConfig entities to the G1SystemConfig table, storing each entry under a required
 * TagName of up to 140 characters together with a required ProtoBytes payload and a Description.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class G1SystemConfigMap : EntityTypeConfiguration<G1SystemConfig>
    {
        public G1SystemConfigMap()
        {

            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.TagName)
                .IsRequired()
                .HasMaxLength(140);

            Property(t => t.ProtoBytes)
                .IsRequired();

            // Table & Column Mappings
            ToTable("G1SystemConfig");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.TagName).HasColumnName("TagName");
            // Description has no rules here, so it may be null and has no length limit.
            Property(t => t.Description).HasColumnName("Description");
            Property(t => t.ProtoBytes).HasColumnName("ProtoBytes");
        }
    }
}
