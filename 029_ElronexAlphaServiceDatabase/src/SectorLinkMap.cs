/*
 * Maps SectorLink to the SectorLink table as a row joining one AlphaScout and one Sector, each
 * through a required foreign key. Both AlphaScout and Sector list their links in SectorLinks.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class SectorLinkMap : EntityTypeConfiguration<SectorLink>
    {
        public SectorLinkMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Table & Column Mappings
            ToTable("SectorLink");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.AlphaScoutID).HasColumnName("AlphaScoutID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            Property(t => t.SectorID).HasColumnName("SectorID");

            // Relationships
            HasRequired(t => t.AlphaScout)
                .WithMany(t => t.SectorLinks)
                .HasForeignKey(d => d.AlphaScoutID);
            // The key is ID rather than the pair, so this mapping does not stop one AlphaScout and
            // one Sector from being linked by several rows.
            HasRequired(t => t.Sector)
                .WithMany(t => t.SectorLinks)
                .HasForeignKey(d => d.SectorID);

        }
    }
}
