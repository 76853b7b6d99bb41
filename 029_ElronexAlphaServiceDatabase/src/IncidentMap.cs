/*
 * Maps Incident to the Incident table keyed by ID. IncidentData, IncidentProtoBuf and Sector point
 * at this entity, and those links are configured in their own map classes.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class IncidentMap : EntityTypeConfiguration<Incident>
    {
        public IncidentMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.CreatedBy).HasMaxLength(256);

            // Table & Column Mappings
            ToTable("Incident");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            Property(t => t.StartedAt).HasColumnName("StartedAt");
            Property(t => t.EndedAt).HasColumnName("EndedAt");
            // CreatedBy is capped at 256 characters but is not required, so it may be null.
            Property(t => t.CreatedBy).HasColumnName("CreatedBy");
            Property(t => t.Private).HasColumnName("Private");
        }
    }
}
