/*
 * Maps TeamLink to the TeamLink table as a row joining one AlphaScout and one Team, each through a
 * required foreign key. Both AlphaScout and Team list their links in TeamLinks.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class TeamLinkMap : EntityTypeConfiguration<TeamLink>
    {
        public TeamLinkMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Table & Column Mappings
            ToTable("TeamLink");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.AlphaScoutID).HasColumnName("AlphaScoutID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            Property(t => t.TeamID).HasColumnName("TeamID");

            // Relationships
            HasRequired(t => t.AlphaScout)
                .WithMany(t => t.TeamLinks)
                .HasForeignKey(d => d.AlphaScoutID);
            // The key is ID rather than the pair, so this mapping does not stop one AlphaScout and
            // one Team from being linked by several rows.
            HasRequired(t => t.Team)
                .WithMany(t => t.TeamLinks)
                .HasForeignKey(d => d.TeamID);

        }
    }
}
