/*
 * Maps the TeamSector join table, whose rows give a team a sector from a given time on and appear
 * in the TeamSectors collections of both.
 */
namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps TeamSector, which puts a team into a sector.
    /// </summary>
    public class TeamSectorMap : EntityTypeConfiguration<TeamSector>
    {
        public TeamSectorMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Table & Column Mappings
            ToTable("TeamSector");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.TeamID).HasColumnName("TeamID");
            Property(t => t.SectorID).HasColumnName("SectorID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");

            // Relationships
            HasRequired(t => t.Team)
                .WithMany(t => t.TeamSectors)
                .HasForeignKey(d => d.TeamID);
            // Both links are required: a row needs an existing team and an existing sector, named
            // by TeamID and SectorID.
            HasRequired(t => t.Sector)
                .WithMany(t => t.TeamSectors)
                .HasForeignKey(d => d.SectorID);
        }
    }
}
