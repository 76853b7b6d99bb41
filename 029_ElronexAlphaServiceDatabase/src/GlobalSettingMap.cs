/*
 * Configures how Entity Framework stores GlobalSetting in the GlobalSetting table, keyed by ID.
 * Key and Value must be non-null and at most 256 characters. Category has no required flag or
 * length cap here.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class GlobalSettingMap : EntityTypeConfiguration<GlobalSetting>
    {
        public GlobalSettingMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Key).IsRequired().HasMaxLength(256);
            Property(t => t.Value).IsRequired().HasMaxLength(256);

            // Table & Column Mappings
            ToTable("GlobalSetting");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.Category).HasColumnName("Category");
            Property(t => t.Key).HasColumnName("Key");
            Property(t => t.Value).HasColumnName("Value");
        }
    }
}
