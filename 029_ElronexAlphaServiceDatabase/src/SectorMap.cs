/*
 * Maps Sector to the Sector table. Each sector belongs to one Incident through the required
 * foreign key InicidentID and appears in Incident.Sectors.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class SectorMap : EntityTypeConfiguration<Sector>
    {
        public SectorMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Table & Column Mappings
            ToTable("Sector");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.InicidentID).HasColumnName("InicidentID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            // SectorSystemID is stored as a plain column, with no relationship configured here.
            Property(t => t.SectorSystemID).HasColumnName("SectorSystemID");

            // Relationships
            HasRequired(t => t.Incident)
                .WithMany(t => t.Sectors)
                .HasForeignKey(d => d.InicidentID);

        }
    }
}
