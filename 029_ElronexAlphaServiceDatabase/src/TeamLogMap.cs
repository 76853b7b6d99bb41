/*
 * Maps TeamLog to the TeamLog table. Each row belongs to one Team through the non-nullable TeamID
 * foreign key and appears in Team.TeamLogs. Name, Mission, TeamOrder and Location must be non-null
 * and at most 256 characters. Description is required but has no length cap.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class TeamLogMap : EntityTypeConfiguration<TeamLog>
    {
        public TeamLogMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Name).IsRequired().HasMaxLength(256);
            Property(t => t.Mission).IsRequired().HasMaxLength(256);
            Property(t => t.TeamOrder).IsRequired().HasMaxLength(256);
            Property(t => t.Location).IsRequired().HasMaxLength(256);
            Property(t => t.Description).IsRequired();

            // Table & Column Mappings
            ToTable("TeamLog");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.TeamID).HasColumnName("TeamID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Mission).HasColumnName("Mission");
            Property(t => t.TeamOrder).HasColumnName("TeamOrder");
            Property(t => t.Location).HasColumnName("Location");
            Property(t => t.Description).HasColumnName("Description");
            // IsActive and TimeStamp are mapped without constraints, so their nullability follows
            // their CLR types. For example, a TeamLog with TeamID 3 can be stored only if Team 3
            // exists.
            Property(t => t.IsActive).HasColumnName("IsActive");

            // Relationships
            HasRequired(t => t.Team)
                .WithMany(t => t.TeamLogs)
                .HasForeignKey(d => d.TeamID);

        }
    }
}
