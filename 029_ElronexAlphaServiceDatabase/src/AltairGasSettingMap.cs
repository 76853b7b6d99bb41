namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps AltairGasSetting, the gas sensor table.
    /// </summary>
    public class AltairGasSettingMap : EntityTypeConfiguration<AltairGasSetting>
    {
        /// <summary>
        /// Each limit here is the column length the model allows, and validation on save checks it
        /// when it is switched on. Each column name matches its property one to one, so a rename on
        /// either side needs a change here.
        /// </summary>
        public AltairGasSettingMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.SensorName).HasMaxLength(20);
            Property(t => t.ShortName).HasMaxLength(10);
            Property(t => t.GasType).HasMaxLength(20);
            Property(t => t.GasDimension).HasMaxLength(10);

            // Table & Column Mappings
            ToTable("AltairGasSetting");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.SensorName).HasColumnName("SensorName");
            Property(t => t.ShortName).HasColumnName("ShortName");
            Property(t => t.GasType).HasColumnName("GasType");
            Property(t => t.RangeMin).HasColumnName("RangeMin");
            Property(t => t.RangeMax).HasColumnName("RangeMax");
            Property(t => t.GasDimension).HasColumnName("GasDimension");
            // GasNumber is a plain column here; no relationship to another table is mapped on it.
            Property(t => t.GasNumber).HasColumnName("GasNumber");
            Property(t => t.Decimals).HasColumnName("Decimals");
            Property(t => t.Multiplier).HasColumnName("Multiplier");
            Property(t => t.IsActive).HasColumnName("IsActive");
        }
    }
}
