namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps AlphaBase; each base station row belongs to one incident.
    /// </summary>
    public class AlphaBaseMap : EntityTypeConfiguration<AlphaBase>
    {
        /// <summary>
        /// IncidentID is required, so a base row cannot be saved without an incident, and it is the
        /// key behind Incident.AlphaBases.
        /// </summary>
        public AlphaBaseMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.SerialNumber).HasMaxLength(50);
            // Values longer than these lengths fail validation on save.
            Property(t => t.USBSerialNumber).HasMaxLength(50);
            Property(t => t.Name).HasMaxLength(250);

            // Table & Column Mappings
            ToTable("AlphaBase");
            // The strings are the table's column names; renaming a property keeps the same column
            // through these lines.
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.IncidentID).HasColumnName("IncidentID");
            Property(t => t.AlphaBaseSystemID).HasColumnName("AlphaBaseSystemID");
            Property(t => t.SerialNumber).HasColumnName("SerialNumber");
            Property(t => t.USBSerialNumber).HasColumnName("USBSerialNumber");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.FirmwareMajor).HasColumnName("FirmwareMajor");
            Property(t => t.FirmwareMinor).HasColumnName("FirmwareMinor");
            Property(t => t.IsVirtual).HasColumnName("IsVirtual");

            // Relationships
            HasRequired(t => t.Incident)
                .WithMany(t => t.AlphaBases)
                .HasForeignKey(d => d.IncidentID);
        }
    }
}
