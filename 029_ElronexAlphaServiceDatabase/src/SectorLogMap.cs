/*
 * Maps SectorLog to the SectorLog table. Each row belongs to one Sector through the non-nullable
 * SectorID foreign key and appears in Sector.SectorLogs. Name is required and at most 256
 * characters.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class SectorLogMap : EntityTypeConfiguration<SectorLog>
    {
        public SectorLogMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Name).IsRequired().HasMaxLength(256);

            // Table & Column Mappings
            ToTable("SectorLog");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.SectorID).HasColumnName("SectorID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            Property(t => t.Name).HasColumnName("Name");
            // IsActive and TimeStamp carry no constraint here, so their nullability follows their
            // CLR types.
            Property(t => t.IsActive).HasColumnName("IsActive");

            // Relationships
            HasRequired(t => t.Sector)
                .WithMany(t => t.SectorLogs)
                .HasForeignKey(d => d.SectorID);

        }
    }
}
