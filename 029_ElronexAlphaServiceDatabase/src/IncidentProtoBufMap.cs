/*
 * Maps IncidentProtoBuf to the IncidentProtoBuf table. Each row belongs to one Incident through
 * the non-nullable IncidentID foreign key and is listed in Incident.IncidentProtoBufs.
 * TelemetryState is required and has no length cap here.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class IncidentProtoBufMap : EntityTypeConfiguration<IncidentProtoBuf>
    {
        public IncidentProtoBufMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.TelemetryState).IsRequired();

            // Table & Column Mappings
            ToTable("IncidentProtoBuf");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            Property(t => t.IncidentID).HasColumnName("IncidentID");
            Property(t => t.TelemetryState).HasColumnName("TelemetryState");
            Property(t => t.NodeID).HasColumnName("NodeID");
            Property(t => t.TelemetryStateHashMd5).HasColumnName("TelemetryStateHashMd5");
            // SourceIncidentID and NodeID are mapped here only as plain columns, with no
            // relationship configured.
            Property(t => t.SourceIncidentID).HasColumnName("SourceIncidentID");

            // Relationships
            HasRequired(t => t.Incident)
                .WithMany(t => t.IncidentProtoBufs)
                .HasForeignKey(d => d.IncidentID);

        }
    }
}
