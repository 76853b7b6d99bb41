namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps Altair; each gas detector row belongs to one incident and one Alpha Scout.
    /// </summary>
    public class AltairMap : EntityTypeConfiguration<Altair>
    {
        public AltairMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Table & Column Mappings
            ToTable("Altair");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.IncidentID).HasColumnName("IncidentID");
            Property(t => t.SerialNumber).HasColumnName("SerialNumber");
            Property(t => t.AlphaScoutID).HasColumnName("AlphaScoutID");

            // Relationships
            HasRequired(t => t.AlphaScout)
                .WithMany(t => t.Altairs)
                .HasForeignKey(d => d.AlphaScoutID);
            HasRequired(t => t.Incident)
                .WithMany(t => t.Altairs)
                .HasForeignKey(d => d.IncidentID);
        }
    }
}
