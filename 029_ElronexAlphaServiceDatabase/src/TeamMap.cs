namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps Team; each team belongs to exactly one incident.
    /// </summary>
    public class TeamMap : EntityTypeConfiguration<Team>
    {
        public TeamMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Table & Column Mappings
            ToTable("Team");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.IncidentID).HasColumnName("IncidentID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            Property(t => t.TeamSystemID).HasColumnName("TeamSystemID");

            // Relationships
            HasRequired(t => t.Incident)
                .WithMany(t => t.Teams)
                .HasForeignKey(d => d.IncidentID);
        }
    }
}
