namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps BottleSetting; each setting belongs to one bottle standard.
    /// </summary>
    public class BottleSettingMap : EntityTypeConfiguration<BottleSetting>
    {
        /// <summary>
        /// WithMany() has no collection, so a bottle standard has no navigation back to its
        /// settings. Settings are found only by querying BottleStandardID.
        /// </summary>
        public BottleSettingMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Description).HasMaxLength(128);

            // Table & Column Mappings
            ToTable("BottleSetting");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.BottleStandardID).HasColumnName("BottleStandardID");
            Property(t => t.Description).HasColumnName("Description");
            Property(t => t.Pressure).HasColumnName("Pressure");
            Property(t => t.PressureDrop).HasColumnName("PressureDrop");
            Property(t => t.IsDefault).HasColumnName("IsDefault");
            Property(t => t.PressureZero).HasColumnName("PressureZero");

            // Relationships
            HasRequired(t => t.BottleStandard)
                .WithMany()
                .HasForeignKey(d => d.BottleStandardID);
        }
    }
}
