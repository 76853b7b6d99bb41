/*
 * Maps IncidentData to the IncidentData table as the optional one-to-one companion of an Incident.
 * IncidentData is the dependent side, so its primary key ID is also its foreign key to Incident.
 * For example, the IncidentData row with ID 7 can exist only if Incident 7 exists, and each
 * incident has at most one such row. The required flags and length caps below shape the generated
 * columns, and EF validation checks them on save.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class IncidentDataMap : EntityTypeConfiguration<IncidentData>
    {
        public IncidentDataMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.IncidentNumber).IsRequired().HasMaxLength(50);
            // These six properties are only length-capped and not marked required, so they may be
            // null.
            Property(t => t.CommandCenterNumber).HasMaxLength(50);
            Property(t => t.Section).HasMaxLength(256);
            Property(t => t.FDID).HasMaxLength(50);
            Property(t => t.State).HasMaxLength(50);
            Property(t => t.Station).HasMaxLength(50);
            Property(t => t.Exposure).HasMaxLength(50);
            Property(t => t.ZipCode).IsRequired().HasMaxLength(30);
            Property(t => t.Address).IsRequired().HasMaxLength(150);
            Property(t => t.AddressName).IsRequired().HasMaxLength(150);
            Property(t => t.Location).IsRequired().HasMaxLength(150);

            // Table & Column Mappings
            ToTable("IncidentData");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            Property(t => t.IncidentNumber).HasColumnName("IncidentNumber");
            Property(t => t.CommandCenterNumber).HasColumnName("CommandCenterNumber");
            Property(t => t.Section).HasColumnName("Section");
            // AlarmKeywords, Comments, TimeStamp and Date have no constraint here, so their
            // nullability follows their CLR types.
            Property(t => t.AlarmKeywords).HasColumnName("AlarmKeywords");
            Property(t => t.Comments).HasColumnName("Comments");
            Property(t => t.FDID).HasColumnName("FDID");
            Property(t => t.State).HasColumnName("State");
            Property(t => t.Date).HasColumnName("Date");
            Property(t => t.Station).HasColumnName("Station");
            Property(t => t.Exposure).HasColumnName("Exposure");
            Property(t => t.ZipCode).HasColumnName("ZipCode");
            Property(t => t.Address).HasColumnName("Address");
            Property(t => t.AddressName).HasColumnName("AddressName");
            Property(t => t.Location).HasColumnName("Location");

            // Relationships
            HasRequired(t => t.Incident)
                .WithOptional(t => t.IncidentData);

        }
    }
}
